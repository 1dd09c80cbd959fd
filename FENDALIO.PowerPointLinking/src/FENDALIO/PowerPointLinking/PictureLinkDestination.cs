/*
 * Places a picture made from a link source onto a PowerPoint slide and keeps it tied to that link.
 * Insert and Update size the picture with ImageSizeHelper against the current slide size. They
 * then add the picture file, which is the source file itself for image sources and a rendered file
 * in the temp folder otherwise, in place of the previous destination shape. Position, size, name
 * and the link data stored in shape tags are carried over to the new picture. A placeholder can
 * disappear from the slide when a picture is added, so the add helpers compare placeholder Ids
 * before and after each add, retry, and delete the extra pictures at the end. Most helpers reach
 * the slide through ParentSlide, which resolves the slide from the shape and caches it; the slide
 * size is kept in one static field shared by all instances and is refreshed before each sizing
 * step.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

using PowerPointWrappers = FENDALIO.PowerPointWrappers;
using FENDALIO.Interfaces;
using FENDALIO.PowerPointLinking.Validators;
using FENDALIO.PowerPointWrappers;
using FENDALIO.Utilities;
using FENDALIO.Utilities.Helper;
using FENDALIO.Logging;
using FENDALIO.OfficeAutomation;
using FENDALIO.Utilities.Graphics;
using FENDALIO.Notification;
using FENDALIO.WindowsHelper;
using LinkValidators = FENDALIO.Linking.Validators;
using FENDALIO.Linking;
using FENDALIO.Linking.Validators;
using FENDALIO.ExcelLinking;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using FENDALIO.Linking.Interfaces;
using FENDALIO.Exceptions;

namespace FENDALIO.PowerPointLinking
{
    /// <summary>
    /// Destination of a link that shows the source as a picture on a slide. The current picture is
    /// held in the inherited _shape. It is replaced by a newly added picture on Update of a
    /// non-image source and on Insert with a link.
    /// </summary>
    public class PictureLinkDestination : BasePowerPointLinkDestination
    {
        /// <summary>
        /// Slide holding the picture. ParentSlide fills it from the shape and caches it, so the
        /// slide stays reachable after _shape is cleared.
        /// </summary>
        PowerPointWrappers.SlideWrapper _destinationSlide;
        /// <summary>
        /// Created on the first read of DestinationValidator and reused for this instance.
        /// </summary>
        PowerPointPictureDestinationValidator _destinationValidator;
        /// <summary>
        /// Static and shared by every instance; it is read again from the active presentation
        /// before each use.
        /// </summary>
        static ImageInfo _slideDimensions;
        /// <summary>
        /// Application wrapper taken from the shape or slide passed to the constructor. The
        /// recovery path in ParentSlide uses it, and DisposeImpl releases it.
        /// </summary>
        private ApplicationWrapper _application;


        /// <summary>
        /// Stores only the link info: no shape, slide or application wrapper is set here, and the
        /// slide size is not read.
        /// </summary>
        public PictureLinkDestination(LinkInfo li)
        {
            LinkInfo = li;
        }

        /// <summary>
        /// Reading the slide size here resolves ParentSlide through the shape, so _destinationSlide
        /// is cached from construction on.
        /// </summary>
        public PictureLinkDestination(LinkInfo li, DestinationShapeWrapper sh)
        {
            _shape = sh;
            this._application = sh.Application;
            this.LinkInfo = li;
            this.GetSlideDimensions();
        }

        /// <summary>
        /// The slide is stored directly, so ParentSlide returns it without consulting any shape.
        /// The slide size is read from that slide's application's active presentation.
        /// </summary>
        public PictureLinkDestination(LinkInfo li, SlideWrapper sl)
        {
            _destinationSlide = sl;
            LinkInfo = li;
            this._application = sl.Application;
            this.GetSlideDimensions();
        }

        /// <summary>
        /// Returns the cached slide, otherwise resolves it from _shape, otherwise returns null when
        /// there is no shape. If reading the shape's slide throws, the shape is cut and pasted onto
        /// the active slide. _shape is then replaced by the first pasted shape and the active slide
        /// becomes the parent, so the picture can end up on whichever slide is active at that
        /// moment.
        /// </summary>
        public override SlideWrapper ParentSlide
        {
            get
            {
                try
                {
                    if (_destinationSlide == null)
                    {
                        if (_shape == null)
                            return null;
                        else
                        {
                            _destinationSlide = _shape.ParentSlide;
                        }
                    }
                }
                catch (Exception)
                {
                    // Destination Picture: Exception occurs when image(Destination) is pasted from other Excel in PPT as image, move PPT file to another location and perform link and unlink operation on image.
                    _shape.Cut(); // Cut the source shape

                    // Needs _application, which only the shape and slide constructors set.
                    using (PowerPointWrappers.SlideWrapper activeSlideWrapper = this._application.ActiveSlideWrapper)
                    {
                        using (PowerPointWrappers.ShapesWrapper slideShapes = activeSlideWrapper.Shapes)
                        {
                            using (PowerPointWrappers.ShapeRangeWrapper pastedShapes = slideShapes.Paste()) // good for single shape
                            {
                                _shape = PowerPointWrappers.DestinationShapeWrapper.GetTopLevelDestinationShapeWrapperFromShapeWrapper(pastedShapes[0]);
                            }
                        }
                    }


                    // The active slide is read again here instead of reusing activeSlideWrapper,
                    // because the using block above has already disposed that wrapper.
                    _destinationSlide = this._application.ActiveSlideWrapper;
                }
                return _destinationSlide;
            }
            set
            {
                _destinationSlide = value;
            }
        }
        /// <summary>
        /// Visibility of the picture's fill, read and written through a fill wrapper that is
        /// disposed after each access; needs a non-null _shape.
        /// </summary>
        public override FENDALIO.OfficeWrappers.OfficeWrapperEnums.TriState PictureVisibility
        {
            get
            {
                using (FillFormatWrapper fill = this._shape.Fill)
                {
                    return fill.Visible;
                }

            }
            set
            {
                using (FillFormatWrapper fill = this._shape.Fill)
                {
                    fill.Visible = value;
                }
            }
        }
        public override DestinationType DestinationType
        {
            get
            {
                return DestinationType.Picture;
            }
        }
        /// <summary>
        /// Uses the custom name first, then the prefixed default name, then the shape's own name.
        /// For example, DefaultDisplayName Sheet1!A1:C5 gives Picture : Sheet1!A1:C5, while an
        /// empty default with shape name Picture 4 gives Picture 4.
        /// </summary>
        public override string DisplayName
        {
            get
            {
                if (LinkInfo.HasCustomDisplayName)
                {
                    return LinkInfo.DisplayName;
                }
                if (LinkInfo.DefaultDisplayName != "")
                {
                    return "Picture : " + LinkInfo.DefaultDisplayName;
                }

                return _shape.Name;
            }
        }
        /// <summary>
        /// Builds Slide N and appends the first placeholder's text when the slide has placeholders;
        /// for example, slide 3 with text Sales gives Slide 3: Sales with a trailing space. A
        /// failure while reading the text is swallowed and leaves plain Slide N, but the slide
        /// number is read outside the try and can still throw.
        /// </summary>
        public override string DisplayLocation
        {
            get
            {
                string location = "Slide " + ParentSlide.SlideNumber;
                try
                {
                    using (PowerPointWrappers.ShapesWrapper slideShapes = ParentSlide.Shapes)
                    {
                        using (PowerPointWrappers.PlaceholdersWrapper placeholders = slideShapes.Placeholders)
                        {
                            if (placeholders != null && placeholders.Count > 0)
                            {
                                using (PowerPointWrappers.ShapeWrapper titlePhapeholder = placeholders[0])
                                {
                                    using (PowerPointWrappers.TextFrameWrapper frame = titlePhapeholder.TextFrame)
                                    {
                                        using (TextRangeWrapper range = frame.TextRange)
                                        {
                                            location += ": " + range.Text + " ";
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
                return location;
            }
        }
        public override DocumentType DocumentType
        {
            get
            {
                return DocumentType.PowerPoint;
            }
        }
        /// <summary>
        /// Built lazily and cached, so every read on this instance returns the same validator.
        /// </summary>
        public override Validator DestinationValidator
        {
            get
            {

                if (_destinationValidator == null)
                    _destinationValidator = new PowerPointPictureDestinationValidator();
                return _destinationValidator;

            }
        }
        /// <summary>
        /// Updates the source information for the link. Links the destination to the source again.
        /// This call will fail if the source file is either not found or not of compatible type.
        /// </summary>
        public override void Update()
        {
            // Get the top and left of the image to be updated.
            // nothing should be done in this operations for image source, hence return
            if (LinkInfo.SourceType == SourceType.Image)
            {
                return;
            }

            // Refreshes the shared slide size and captures the old position before the link info
            // is replaced, because the new picture is placed at this top and left.
            this.GetSlideDimensions();
            float top = this._shape.Top;
            float left = this._shape.Left;

            // Replaces LinkInfo with the refreshed one; the size and file name used below come
            // from it.
            LinkInfo = ExcelLinkManager.GetUpdatedLinkInfo(this, true, LinkOperation.Update);

            ImageHelperInputArgs inArgs = new ImageHelperInputArgs()
            {
                SourceImage = LinkInfo.ImageInfo,
                DestinationImage = new ImageInfo(this._shape.Width, this._shape.Height),
                SourceType = LinkInfo.SourceType,
                DestinationParentSize = _slideDimensions,
                DestinationLink = this,
                DestinationTop = top,
                DestinationLeft = left,
                LinkOperation = LinkOperation.Update
            };



            // Sizes the picture for an update against the old shape's width and height and the
            // slide size. The result is written back into LinkInfo.ImageInfo, so the link data
            // tagged later matches what is placed.
            ImageInfo changedImageDimensions = ImageSizeHelper.GetDimensionsOfNewImage(inArgs);

            LinkInfo.ImageInfo.Height = changedImageDimensions.Height;
            LinkInfo.ImageInfo.Width = changedImageDimensions.Width;

            if (TraceLogger.Instance.ShouldTrace(TraceEventType.Verbose))
            {
                TraceLogger.Instance.Get(TraceCategory.PowerPointLinking).TraceEvent(TraceEventType.Verbose, 24,
                    new ClipboardState().ToString("LinkInfo.ImageInfo.FileName: " + LinkInfo.ImageInfo.FileName));
            }
            String path = TempFileManager.Instance.FilePathForName(LinkInfo.ImageInfo.FileName);
            // A missing file is logged and fails the update before the old shape is deleted, so
            // the shape is kept.
            if (!File.Exists(path))
            {
                var notFound = new FileNotFoundException(string.Format("File with name '{0}' was not found.", path));
                Logger.Default.Error(notFound);
                throw notFound;
            }

            // Tags, shape properties and the name are all captured from the old shape here,
            // because DeleteShapeAndObtainPlaceholder below removes it. They are then applied to
            // the new picture.
            string restoreMELMEFENShapeName = this._shape.GetTag("MELMEFENShapeNameTag");
            string restoreMELMEFENId = this._shape.GetTag("MELMEFENId");

            NewShapePropertiesRestorer shapePropertiesRestorer = new NewShapePropertiesRestorer(this._shape);
            //To keep source name of object that displayed in selection pane
            string destinationShapeName = string.Empty;
            if (this._shape != null && !string.IsNullOrEmpty(this._shape.Name))
            {
                destinationShapeName = this._shape.Name;
            }

            // _shape becomes the placeholder that reappeared after the delete, or null.
            // AddPictureOnShape then either fills that placeholder or adds a free picture at the
            // saved left and top.
            this._shape = this.DeleteShapeAndObtainPlaceholder();
            using (ShapeWrapper pptShape = this.AddPictureOnShape(path, left, top, changedImageDimensions.Width, changedImageDimensions.Height, this._shape))
            {
                shapePropertiesRestorer.RestoreShapeProperties(pptShape);

                // Set again after the properties are restored, so the final size is always the
                // computed one.
                pptShape.Width = changedImageDimensions.Width;
                pptShape.Height = changedImageDimensions.Height;

                // Link data is written first, then the two saved tags are put back, so the picture
                // keeps its earlier identity tags.
                this.TagLinkInfo(pptShape);
                pptShape.SetTag("MELMEFENShapeNameTag", restoreMELMEFENShapeName);
                pptShape.SetTag("MELMEFENId", restoreMELMEFENId);

                // The placeholder wrapper is released and replaced by a top-level wrapper of the
                // new picture; pptShape itself is disposed when the using block ends.
                if (this._shape != null)
                {
                    this._shape.Dispose();
                    this._shape = null;
                }
                this._shape = DestinationShapeWrapper.GetTopLevelDestinationShapeWrapperFromShapeWrapper(pptShape);
                if (this._shape != null && !string.IsNullOrEmpty(destinationShapeName))
                {
                    //To keep source name of object that displayed in selection pane
                    this._shape.Name = destinationShapeName;
                }
            }
        }
        /// <summary>
        /// The slide size is read into the static field on every call, so other presentations and
        /// page-setup changes are picked up.
        /// </summary>
        void GetSlideDimensions()
        {
            // Reads from the application's active presentation. When ParentSlide is null, the
            // static field keeps whatever an earlier call stored, or stays null if no call has
            // stored one.
            if (ParentSlide != null)
            {
                using (PowerPointWrappers.ApplicationWrapper application = ParentSlide.Application)
                {
                    using (PowerPointWrappers.PresentationWrapper presentation = application.ActivePresentation)
                    {
                        using (PowerPointWrappers.PageSetupWrapper pageSetup = presentation.PageSetup)
                        {
                            _slideDimensions = new ImageInfo() { Width = pageSetup.SlideWidth, Height = pageSetup.SlideHeight };
                            return;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Insert the link as an image. If the destination still exists, this image will replace the present image, else a new image will be pasted.
        /// </summary>
        /// <remarks>
        /// The definitions for this function of PictureLinkDestination class.
        /// </remarks>
        public override void Insert(bool withLink, float offset)
        {
            float left;
            float top;
            ImageInfo changedImageDimensions;
            // Refreshes the shared slide size, which is used both for fitting and for centering
            // below.
            this.GetSlideDimensions();

            // With an existing destination, the picture keeps the old top-left corner and is sized
            // for a relink against the old shape's size.
            if (_shape != null)
            {
                left = _shape.Left;
                top = _shape.Top;
                ImageHelperInputArgs inArgs = new ImageHelperInputArgs()
                {
                    SourceImage = LinkInfo.ImageInfo,
                    DestinationImage = new ImageInfo(this._shape.Width, this._shape.Height),
                    SourceType = LinkInfo.SourceType,
                    DestinationParentSize = _slideDimensions,
                    DestinationLink = this,
                    DestinationTop = top,
                    DestinationLeft = left,
                    LinkOperation = LinkOperation.Relink
                };

                changedImageDimensions = ImageSizeHelper.GetDimensionsOfNewImage(inArgs);
            }
            else
            {
                // While inserting we have to see that the image does not go out of the slide.
                changedImageDimensions = LinkInfo.ImageInfo;

                // A picture larger than the slide in either direction is fitted by passing the
                // whole slide as the destination at position 0,0. A picture that fits keeps its
                // source size.
                if (changedImageDimensions.Width > _slideDimensions.Width ||
                    changedImageDimensions.Height > _slideDimensions.Height)
                {
                    ImageHelperInputArgs inArgs = new ImageHelperInputArgs()
                    {
                        SourceImage = LinkInfo.ImageInfo,
                        DestinationImage = new ImageInfo((float)_slideDimensions.Width, (float)_slideDimensions.Height),
                        SourceType = LinkInfo.SourceType,
                        DestinationParentSize = _slideDimensions,
                        DestinationLink = this,
                        DestinationTop = 0,
                        DestinationLeft = 0,
                        LinkOperation = LinkOperation.Relink
                    };
                    changedImageDimensions = ImageSizeHelper.GetDimensionsOfNewImage(inArgs);
                }

                // Centers the picture on the slide; for example, a 400 by 300 picture on a 960 by
                // 540 slide gets left 280 and top 120.
                left = (_slideDimensions.Width - (float)changedImageDimensions.Width) / 2;
                top = (_slideDimensions.Height - (float)changedImageDimensions.Height) / 2;

                // For send-to actions the centered position is moved off shapes it would sit on. A
                // true result means a shifted position ran past the slide edge, and the insert
                // stops before anything is added.
                if (IsSendToAction && CheckIfShapesareNotOverLapping(ref top, ref left, changedImageDimensions))
                {
                    throw new ExcelToPptException("Pasted picture exceeding the slide boundaries");
                }
            }

            // Shifts the picture 10 points right and down per offset step, so offset 2 adds 20 to
            // both. The shift is applied after the bounds check and is not itself checked against
            // the slide edges.
            left += (offset * 10);
            top += (offset * 10);



            try
            {
                // The Excel application cache is built for the whole insert and released in
                // finally, even when adding fails.
                OpenExcelApplicationCache.Instance.BuildCache();

                // Image sources are inserted from their own file; all other sources come from the
                // rendered file in the temp folder.
                String path = LinkInfo.SourceType == SourceType.Image ? LinkInfo.FullFileName :
                    TempFileManager.Instance.FilePathForName(LinkInfo.ImageInfo.FileName);

                // Unlike Update, a missing file here only logs and returns, leaving the slide
                // unchanged.
                if (!File.Exists(path))
                {
                    Logger.Default.Error("The file doesn't exist: " + path);
                    return;
                }
                // The kind is captured before the add because AddPictureOnShape deletes a
                // placeholder destination itself, after which the old shape can no longer report
                // its type.
                ShapeType destinationShapeKind = ShapeType.Autoshape;
                if (_shape != null)
                    destinationShapeKind = _shape.Type;


                using (ShapeWrapper pptShape = AddPictureOnShape(path, left, top, changedImageDimensions.Width,
                    changedImageDimensions.Height, this._shape))
                {
                    pptShape.Width = changedImageDimensions.Width;
                    pptShape.Height = changedImageDimensions.Height;
                    // Locked only after both size values are set, because with the ratio locked,
                    // setting one dimension would rescale the other.
                    pptShape.LockAspectRatio = PowerPointWrappers.EnumsWrapper.MsoTriState.msoTrue; //Locks aspect ratio in all cases. 

                    // Now set all the shape properties which had to be set in any case.
                    if (withLink)
                    {
                        // With a link, source data is refreshed, the link tags are written and the
                        // picture gets a fresh GUID as its shape-name tag. Without a link, the
                        // picture stays untagged and _shape still refers to the old shape, which
                        // for a non-placeholder is not deleted.
                        UpdateSource();
                        TagLinkInfo(pptShape);
                        pptShape.SetTag("MELMEFENShapeNameTag", Guid.NewGuid().ToString());

                        if (this._shape != null)
                        {
                            // Placeholder destinations were already deleted by the add helpers, so
                            // only other shapes are deleted here; the wrapper is disposed either
                            // way.
                            if (destinationShapeKind != ShapeType.Placeholder)
                                this._shape.Delete();
                            this._shape.Dispose();
                            this._shape = null;
                        }
                        this._shape = DestinationShapeWrapper.GetTopLevelDestinationShapeWrapperFromShapeWrapper(pptShape);

                    }
                }
            }
            finally
            {
                OpenExcelApplicationCache.Instance.ReleaseCache();
            }

        }
        /// <summary>
        /// Moves top and left by reference past shapes the new picture would sit on, and reports
        /// whether the moved picture runs off the slide. A shape counts as hit when its rounded
        /// center equals the picture's and the picture is at least as wide or as tall, or when both
        /// share the same top-left corner. The picture then moves to that shape's corner plus 10
        /// points. If that crosses the right or bottom edge the flag is set true and the loop
        /// continues; otherwise the whole check repeats from the new spot, and its answer replaces
        /// the flag.
        /// </summary>
        private bool CheckIfShapesareNotOverLapping(ref float top, ref float left, ImageInfo newImageDimensions)
        {
            bool areSlidesOverlapping = false;
            using (PowerPointWrappers.ShapesWrapper slideShapes = this.ParentSlide.Shapes)
            {
                foreach (PowerPointWrappers.ShapeWrapper shape in slideShapes)
                {
                    using (shape)
                    {
                        // if our new left and new top and the center of the new image is same as already existing 
                        // one then we should move our new image to new left and new top so that it can be adjusted 
                        // to the slide size

                        #region Calculating exact slide center
                        var slideShapeWidth = Math.Round(shape.Left + (shape.Width / 2));
                        var slideShapeHeight = Math.Round(shape.Top + (shape.Height / 2));

                        var currentImageWidth = Math.Round(left + (newImageDimensions.Width / 2));
                        var currentImageHeight = Math.Round(top + (newImageDimensions.Height / 2));
                        #endregion
                        if ((slideShapeWidth == currentImageWidth && slideShapeHeight == currentImageHeight && (newImageDimensions.Width >= shape.Width || newImageDimensions.Height >= shape.Height)) || (top == shape.Top && left == shape.Left))
                        {
                            // For example, a 400 by 300 picture at 280,120 over a shape at 280,120
                            // moves to 290,130. On a 540-high slide 130+300=430 still fits, so the
                            // check runs again from there.
                            top = shape.Top + 10;
                            left = shape.Left + 10;
                            // this means that our new image is going for beyond the slide size so we should not allow the 
                            // operation to go ahead and break it there.
                            if (top + newImageDimensions.Height > _slideDimensions.Height ||
                                left + newImageDimensions.Width > _slideDimensions.Width)
                            {
                                areSlidesOverlapping = true;
                                continue;
                            }
                            else
                            {
                                areSlidesOverlapping = CheckIfShapesareNotOverLapping(ref top, ref left,
                                    newImageDimensions);
                            }
                        }
                    }
                }
            }
            return areSlidesOverlapping;
        }
        /// <summary>
        /// Delete the shape in the destination, and if it was a place holder, returns the place holder.
        /// </summary>
        /// <returns></returns>
        private DestinationShapeWrapper DeleteShapeAndObtainPlaceholder()
        {
            if (_shape == null)
                return null;

            // Placeholder Ids are recorded before the delete. This call also resolves and caches
            // ParentSlide while _shape is still set, which the lookup below relies on after _shape
            // is cleared.
            List<int> placeholderIDs = new List<int>();
            this.CollectPlaceholderIDs(placeholderIDs);

            _shape.Delete();
            _shape.Dispose();
            _shape = null;

            // Now check if any place holders have been deleted.
            using (PowerPointWrappers.ShapesWrapper slideShapes = this.ParentSlide.Shapes)
            {
                using (PowerPointWrappers.PlaceholdersWrapper placeholders = slideShapes.Placeholders)
                {
                    foreach (PowerPointWrappers.ShapeWrapper placeholder in placeholders)
                    {
                        using (placeholder)
                        {
                            // Placeholders that existed before the delete are skipped. The first
                            // placeholder with a new Id appeared with the delete and is returned
                            // as the new destination; if there is none, the result is null.
                            if (placeholderIDs.Contains(placeholder.Id))
                            {
                                continue;
                            }

                            return DestinationShapeWrapper.GetTopLevelDestinationShapeWrapperFromShapeWrapper(placeholder);
                        }
                    }
                }
            }

            return null;
        }
        /// <summary>
        /// Adds the picture on the shape, so that it retains all the attributes of the old one.
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="left"></param>
        /// <param name="top"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="destinationShape"></param>
        /// <returns></returns>
        private ShapeWrapper AddPictureOnShape(String filename, float left, float top,
            float width, float height, ShapeWrapper destinationShape)
        {
            // A missing or non-placeholder destination gets a free picture. Title-type
            // placeholders get a free picture and are then deleted, and every other placeholder
            // type is filled through AddPictureOnContentPlaceholder.
            if (destinationShape == null)
            {
                return AddPictureAndRestorePlaceholders(filename, left, top, width, height);
            }
            else
            {
                if (destinationShape.Type != ShapeType.Placeholder)
                {
                    return AddPictureAndRestorePlaceholders(filename, left, top, width, height);
                }
            }

            ShapeWrapper result;
            switch (destinationShape.PlaceholderType)
            {
                case PowerPointWrappers.EnumsWrapper.PPTPlaceholderType.ppPlaceholderTitle:
                case PowerPointWrappers.EnumsWrapper.PPTPlaceholderType.ppPlaceholderSubtitle:
                case PowerPointWrappers.EnumsWrapper.PPTPlaceholderType.ppPlaceholderVerticalTitle:
                case PowerPointWrappers.EnumsWrapper.PPTPlaceholderType.ppPlaceholderCenterTitle:
                    result = this.AddPictureOnTitlePlaceholder(filename, left, top, width, height, destinationShape);
                    break;
                default:
                    result = this.AddPictureOnContentPlaceholder(filename, left, top, width, height, destinationShape);
                    break;
            }
            return result;
        }

        /// <summary>
        /// Adds a free picture without using up an existing placeholder. After each add, a recorded
        /// placeholder Id that has gone means that picture took the placeholder, so it is set aside
        /// and the add is retried. It stops after placeholder count plus one tries: with 2
        /// placeholders, two adds that each fill one and a third that fills none return the third
        /// picture. If every try takes a placeholder, null is returned.
        /// </summary>
        private ShapeWrapper AddPictureAndRestorePlaceholders(String filename, float left, float top, float width, float height)
        {
            List<ShapeWrapper> shapesToDelete = new List<ShapeWrapper>();
            ShapeWrapper image = null;

            List<int> placeholderIDs = new List<int>();
            CollectPlaceholderIDs(placeholderIDs);

            try
            {
                bool areChecked;
                int placeholderCount = this.GetPlaceholdersCount();

                do
                {
                    ShapeWrapper tempShape = this.ParentSlide.AddPicture(filename, left, top, width, height);
                    areChecked = CheckNoPlaceholderRemoved(placeholderIDs);
                    if (!areChecked)
                    {
                        // Pictures that took a placeholder stay on the slide until the loop ends,
                        // so the placeholders they occupy cannot take the next attempt.
                        // DisposeTempShapes then deletes them, including when an add throws.
                        shapesToDelete.Add(tempShape);
                    }
                    else
                    {
                        image = tempShape;
                    }
                    --placeholderCount;

                } while (!areChecked && placeholderCount >= 0);
            }
            catch
            {
                this.DisposeTempShapes(shapesToDelete);
                throw;
            }
            this.DisposeTempShapes(shapesToDelete);
            return image;
        }

        /// <summary>
        /// Adds an image onto a title placeholder
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="left"></param>
        /// <param name="top"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="titlePlaceholder"></param>
        /// <returns></returns>
        private ShapeWrapper AddPictureOnTitlePlaceholder(String filename, float left, float top,
            float width, float height, ShapeWrapper titlePlaceholder)
        {
            // The picture is added as a free shape and the title placeholder is removed
            // afterwards, so the picture takes the title's place without going inside it.
            ShapeWrapper result = this.AddPictureAndRestorePlaceholders(filename, left, top, width, height);
            titlePlaceholder.Delete();
            return result;
        }
        /// <summary>
        /// Returns false for the first recorded Id that no longer matches a placeholder, and drops
        /// that Id so the next call does not report it again. Removing from the list inside the
        /// foreach works only because the method returns right after. An empty list returns true.
        /// </summary>
        bool CheckNoPlaceholderRemoved(List<int> placeholderIDs)
        {
            using (PowerPointWrappers.ShapesWrapper slideShapes = this.ParentSlide.Shapes)
            {
                using (PowerPointWrappers.PlaceholdersWrapper placeholders = slideShapes.Placeholders)
                {
                    foreach (int id in placeholderIDs)
                    {
                        bool found = false;
                        for (int i = 0; i < placeholders.Count; i++)
                        {
                            using (PowerPointWrappers.ShapeWrapper placeholder = placeholders[i])
                            {
                                if (placeholder.Id == id)
                                {
                                    found = true;
                                    break;
                                }
                            }
                        }
                        if (!found)
                        {
                            placeholderIDs.Remove(id);
                            return false;
                        }
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Appends the Id of each placeholder currently on the parent slide to the given list.
        /// </summary>
        void CollectPlaceholderIDs(List<int> placeholderIDs)
        {
            using (PowerPointWrappers.ShapesWrapper slideShapes = this.ParentSlide.Shapes)
            {
                using (PowerPointWrappers.PlaceholdersWrapper placeholders = slideShapes.Placeholders)
                {
                    for (int i = 0; i < placeholders.Count; i++)
                    {
                        using (PowerPointWrappers.ShapeWrapper shape = placeholders[i])
                        {
                            placeholderIDs.Add(shape.Id);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Tries to place the picture inside the destination placeholder. If its Id is no longer
        /// among the slide's placeholders, a free picture is added instead. Otherwise pictures are
        /// added until that Id disappears, meaning the picture went into it; earlier pictures are
        /// set aside and deleted at the end. For example, with 2 placeholders, the first add leaves
        /// the target and is queued, and the second makes the target vanish and is returned.
        /// </summary>
        ShapeWrapper AddPictureOnContentPlaceholder(String filename, float left, float top,
            float width, float height, ShapeWrapper destinationShape)
        {
            ShapeWrapper image;

            int shapeId = destinationShape.Id;
            int phi = FindPlaceholderById(shapeId);

            if (phi == -1)
            {
                return this.ParentSlide.AddPicture(filename, left, top, width, height);
            }
            List<ShapeWrapper> shapesToDelete = new List<ShapeWrapper>();
            try
            {

                int placeholderCount = this.GetPlaceholdersCount();
                do
                {
                    image = this.ParentSlide.AddPicture(filename, left, top, width, height);

                    phi = FindPlaceholderById(shapeId);
                    // Once the count reaches 0, the last picture is kept even if the target is
                    // still there, so there are at most placeholder count plus one adds.
                    if (phi != -1 && placeholderCount > 0)
                    {
                        shapesToDelete.Add(image);
                    }

                    --placeholderCount;

                } while (phi != -1 && placeholderCount >= 0);
            }
            catch
            {
                DisposeTempShapes(shapesToDelete);
                throw;
            }
            DisposeTempShapes(shapesToDelete);

            // Errors from deleting the placeholder are ignored; when the picture has filled it,
            // the placeholder may no longer be there to delete.
            try
            {
                destinationShape.Delete();
            }
            catch (Exception)
            {
            }

            return image;
        }

        private int GetPlaceholdersCount()
        {
            using (PowerPointWrappers.ShapesWrapper slideShapes = this.ParentSlide.Shapes)
            {
                using (PowerPointWrappers.PlaceholdersWrapper placeholders = slideShapes.Placeholders)
                {
                    return placeholders.Count;
                }
            }
        }

        /// <summary>
        /// Each set-aside picture is deleted from the slide before its wrapper is disposed.
        /// </summary>
        void DisposeTempShapes(List<ShapeWrapper> shapesToDelete)
        {
            //deleting the temporary placed shape that might have
            foreach (ShapeWrapper shapeToDelete in shapesToDelete)
            {
                shapeToDelete.Delete();
                shapeToDelete.Dispose();
            }
        }

        /// <summary>
        /// Seconday validation obvious to say that find again by ID
        /// </summary>
        /// <param name="shapeId"></param>
        /// <returns>index if found else -1</returns>
        private int FindPlaceholderById(int shapeId)
        {
            using (PowerPointWrappers.ShapesWrapper slideShapes = this.ParentSlide.Shapes)
            {
                using (PowerPointWrappers.PlaceholdersWrapper placeholders = slideShapes.Placeholders)
                {

                    // Callers only compare the index against -1; each placeholder wrapper read
                    // here is disposed after its Id is checked.
                    for (int index = 0; index < placeholders.Count; index++)
                    {
                        using (PowerPointWrappers.ShapeWrapper placeholder = placeholders[index])
                        {
                            if (placeholder.Id == shapeId)
                            {
                                return index;
                            }
                        }
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// Stores LinkInfo.ToString() in the shape tag named by LinkInfo.TagName, overwriting the
        /// old value. It also clears the cached source validator, so no validator built for the
        /// previous link info stays in use.
        /// </summary>
        public override void UpdateLinkInfo()
        {
            var element = _shape;
            element.SetTag(LinkInfo.TagName, LinkInfo.ToString());
            _sourceValidator = null;
        }
        /// <summary>
        /// Upgrade the link info, if the format changes
        /// </summary>
        public override void UpgradeLinkInfo()
        {
            // The MELMEFENLink tag is removed first, then the current link info is written under
            // LinkInfo.TagName.
            this._shape.DeleteTag("MELMEFENLink");
            UpdateLinkInfo();
        }

        /// <summary>
        /// Removes only the link tag and MELMEFENId; the picture and its MELMEFENShapeNameTag stay
        /// on the slide.
        /// </summary>
        public override void Unlink()
        {
            // remove the tags that have been set for storing information about source
            var shape = _shape;
            shape.DeleteTag(LinkInfo.TagName);
            shape.DeleteTag("MELMEFENId");
        }

        /// <summary>
        /// Switches to the parent slide and selects the picture. Only COM error -2146827864 shows
        /// the message; any other COM error is rethrown.
        /// </summary>
        public override void GoToDestination()
        {
            GoToParentSlide();
            try
            {
                this._shape.Select(TriState.msoTrue);
            }
            // This means Select is not a valid command for this shape.
            // Handle this problem with a messagebox.
            catch (COMException ex)
            {
                if (ex.ErrorCode == -2146827864)
                {
                    OfficeMessageBox.Instance.Show("PowerPoint_Picture_CannotSelectObject");
                }
                else
                {
                    throw;
                }
            }

        }
        /// <summary>
        /// Built through the shape constructor, so the clone also takes its application wrapper
        /// from the shape and refreshes the shared slide size.
        /// </summary>
        public override ILinkDestination Clone()
        {
            // The clone gets a shape wrapper of its own, so disposing either one leaves the other's
            // in use.
            return new PictureLinkDestination(LinkInfo.Clone(), DestinationShapeWrapper.GetTopLevelDestinationShapeWrapperFromShapeWrapper(this._shape));
        }


        /// <summary>
        /// Releases the slide, shape and application wrappers held by this instance, then runs the
        /// base cleanup. Each field is nulled, so a second call releases nothing here.
        /// </summary>
        public override void DisposeImpl()
        {
            if (this._destinationSlide != null)
            {
                this._destinationSlide.Dispose();
                this._destinationSlide = null;
            }
            if (this._shape != null)
            {
                this._shape.Dispose();
                this._shape = null;
            }
            if (this.ParentSlide != null)
            {
                ParentSlide.Dispose();
                ParentSlide = null;
            }
            if (this._application != null)
            {
                this._application.Dispose();
                this._application = null;
            }

            base.DisposeImpl();
        }
    }
}
