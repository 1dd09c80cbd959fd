/*
 * Adds a picture from a link's image file into a Word document, and later swaps that picture for a
 * fresh copy while keeping how it looked. Insert picks one of three cases: replace an inline
 * shape, replace a floating shape, or add a new inline picture at the target range. It sizes the
 * picture with ImageSizeHelper against the page text area worked out at construction, then tags it
 * with the link info. Update replaces the existing destination shape (inline, inline in a text
 * box, or floating) with a new picture, carries its formatting over through the nested format
 * classes, and passes the new shape to the validator. Word settings such as picture wrap type,
 * screen updating and view type are changed only for the duration of an operation and put back in
 * finally blocks.
 */
using System;
using System.Runtime.InteropServices;

using FENDALIO.ComWrappers;
using FENDALIO.ExcelLinking;
using FENDALIO.Interfaces;
using FENDALIO.Linking;
using FENDALIO.Linking.Interfaces;
using FENDALIO.Linking.Validators;
using FENDALIO.Logging;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using FENDALIO.SystemConfiguration;
using FENDALIO.Utilities.Graphics;
using FENDALIO.Utilities.Helper;
using FENDALIO.WordLinking.DestinationWrappers;
using FENDALIO.WordLinking.Validators;
using FENDALIO.WordWrappers;
using static FENDALIO.WordWrappers.WordEnums;
using WordUnits = FENDALIO.WordWrappers.WordEnums.WordUnits;
using WordRelativeHorizontalPosition = FENDALIO.WordWrappers.WordEnums.WordRelativeHorizontalPosition;
using WordRelativeVerticalPosition = FENDALIO.WordWrappers.WordEnums.WordRelativeVerticalPosition;
using WordWrapType = FENDALIO.WordWrappers.WordEnums.WordWrapType;
using WordWrapSideType = FENDALIO.WordWrappers.WordEnums.WordWrapSideType;
using WordStoryType = FENDALIO.WordWrappers.WordEnums.WordStoryType;
using WordWrapTypeMerged = FENDALIO.WordWrappers.WordEnums.WordWrapTypeMerged;

using MITEZA.Localization;
using MITEZA.WordLinking.HighlightLinkHelpers;

namespace FENDALIO.WordLinking.LinkDestinations
{
    /// <summary>
    /// Represents a single destination for a picture link
    /// </summary>
    public class WordPictureLinkDestination : WordBaseLinkDestination
    {
        #region Constructors

        /// <summary>
        /// Insert-side constructor. It holds the target range and the floating shapes of the
        /// selection. When isSendMultiple is true, Insert goes through PasteMultiplePictures, and
        /// floatShape and inLineShape name the specific shapes to replace, either of which may be
        /// null.
        /// </summary>
        public WordPictureLinkDestination(ApplicationWrapper app, LinkInfo linkInfo, DestinationRangeWrapper range, FloatingShapeRangeWrapper shapeRange, bool isSendMultiple = false, FloatingShapeWrapper floatShape = null, InlineShapeWrapper inLineShape = null)
        {
            _application = app;
            LinkInfo = linkInfo;
            _rangeToInsertInto = range;
            _doc = range.Document;
            _shapeRange = shapeRange;
            // _doc must be assigned before this call, because GetPageDimensions reads that
            // document's page setup.
            GetPageDimensions(_doc);
            _isSendMultiple = isSendMultiple;
            _inlineShape = inLineShape;
            _floatShape = floatShape;
        }

        /// <summary>
        /// Range-only form: _shapeRange, _inlineShape and _floatShape stay null and _isSendMultiple
        /// stays false.
        /// </summary>
        public WordPictureLinkDestination(ApplicationWrapper app, LinkInfo linkInfo, DestinationRangeWrapper range)
        {
            _application = app;
            LinkInfo = linkInfo;
            _rangeToInsertInto = range;
            _doc = range.Document;
            this.GetPageDimensions(_doc);
        }

        /// <summary>
        /// Form for an already linked shape; Clone uses it. Only inline destinations supply a range
        /// to insert into. For floating shapes _rangeToInsertInto stays null, which is why Update
        /// checks it for null before trimming it.
        /// </summary>
        public WordPictureLinkDestination(ApplicationWrapper app, LinkInfo linkInfo, IDestinationShapeWrapper shape)
        {
            _application = app;
            LinkInfo = linkInfo;
            _shape = shape;
            // The document wrapper comes from calling Clone on the shape's document. DisposeImpl
            // later disposes whatever _doc holds.
            _doc = _shape.Document.Clone();
            // Inline destination wrappers carry their own range. Update's inline paths later add
            // the replacement picture at that range.
            if (shape is DestinationInlineShapeWrapper)
            {
                _rangeToInsertInto = ((DestinationInlineShapeWrapper)shape).DestinationRange;
            }
            this.GetPageDimensions(_doc);
        }

        #endregion

        #region internalData

        /// <summary>
        /// Floating shapes of the selection at insert time. When PastePicture finds no single
        /// inline shape to replace, a count of exactly 1 here means "replace that floating shape".
        /// </summary>
        private readonly FloatingShapeRangeWrapper _shapeRange;
        /// <summary>
        /// The existing linked shape that this destination represents. Update replaces it with the
        /// new picture's wrapper, and DisposeImpl disposes it.
        /// </summary>
        private IDestinationShapeWrapper _shape;
        /// <summary>
        /// The shape created by the most recent Insert. It is disposed before each new Insert and
        /// at disposal, and SetTagInfo and GoToDestination use it.
        /// </summary>
        private IShapeWrapper _destinationShape;
        /// <summary>
        /// Where new pictures are added. Update may collapse it to its last character first.
        /// </summary>
        private DestinationRangeWrapper _rangeToInsertInto;
        private DocumentWrapper _doc;
        /// <summary>
        /// Created lazily by the DestinationValidator property; Update calls
        /// ReplaceDestinationOnUpdate on it.
        /// </summary>
        private DestinationValidator _destinationValidator;

        /// <summary>
        /// Filled by GetPageDimensions when this destination is constructed, so it holds the text
        /// area of this destination's own document.
        /// </summary>
        private ImageInfo _pageDimensions;

        /// <summary>
        /// When true, Insert replaces the explicitly given _inlineShape and/or _floatShape instead
        /// of inspecting the range.
        /// </summary>
        private bool _isSendMultiple;
        private InlineShapeWrapper _inlineShape;
        private FloatingShapeWrapper _floatShape;
        #endregion

        #region Public Properties

        /// <summary>
        /// Always Picture for this destination class.
        /// </summary>
        public override DestinationType DestinationType
        {
            get
            {
                return DestinationType.Picture;
            }
        }

        /// <summary>
        /// Header and footer shapes show a fixed label; all others show their page number, e.g.
        /// "Page 3".
        /// </summary>
        public override string DisplayLocation
        {
            get
            {
                if (_shape.InHeaderOrFooter)
                {
                    return "Header/Footer";
                }
                return "Page " + _shape.PageNumber;
            }
        }

        public override DocumentType DocumentType
        {
            get { return DocumentType.Word; }
        }

        /// <summary>
        /// The result is cached in _displayLocation on first read. The custom name wins, then the
        /// default name with a prefix (e.g. "Chart 1" gives "Picture : Chart 1"), then the shape's
        /// display id. Later changes to LinkInfo do not change a name that is already cached.
        /// </summary>
        public override string DisplayName
        {
            get
            {
                if (_displayLocation != null)
                {
                    return _displayLocation;
                }

                if (LinkInfo.HasCustomDisplayName)
                {
                    _displayLocation = LinkInfo.DisplayName;
                }
                else if (LinkInfo.DefaultDisplayName != "")
                {
                    _displayLocation = "Picture : " + LinkInfo.DefaultDisplayName;
                }
                else
                {
                    _displayLocation = "Picture : " + _shape.DestinationDisplayId;
                }

                return _displayLocation;
            }
        }

        /// <summary>
        /// Comes straight from the current _shape, so after Update it reflects the replacement
        /// shape.
        /// </summary>
        public override string ObjectTagId
        {
            get
            {
                return _shape.ObjectTagId;
            }
        }

        /// <summary>
        /// Built on first access from whatever _shape is at that moment, then reused.
        /// </summary>
        public override Validator DestinationValidator
        {
            get
            {
                if (_destinationValidator == null)
                {
                    _destinationValidator = new WordPictureDestinationValidator(_shape);
                }
                return _destinationValidator;
            }
        }

        #endregion

        #region Public Methods


        /// <summary>
        /// Floating shapes: the shape's own Left and Top are added to the values
        /// GetRangeCoordinates leaves in Left and Top. For example, 100 and 200 from the anchor
        /// range plus a shape Left 30 and Top 10 gives 130 and 210. Inline shapes take only the
        /// range coordinates and leave ZOrder unchanged.
        /// </summary>
        public override void ReadShapeCoordinates()
        {
            if (_shape is FloatingShapeWrapper)
            {
                FloatingShapeWrapper shape = _shape as FloatingShapeWrapper;
                using (RangeWrapper r = shape.Range)
                {
                    // The shape offsets are read before GetRangeCoordinates runs, then added once
                    // it has set Left and Top.
                    float shapeLeft = shape.Left;
                    float shapeTop = shape.Top;

                    ZOrder = shape.ZOrderPosition;

                    this.GetRangeCoordinates(r);

                    Left += shapeLeft;
                    Top += shapeTop;
                }
            }
            else
            {
                using (RangeWrapper r = (_shape as InlineShapeWrapper).Range)
                {
                    this.GetRangeCoordinates(r);
                }
            }
        }

        /// <summary>
        /// Green highlighting is used only when the last validation succeeded. Helper failures are
        /// logged and not passed on.
        /// </summary>
        public override void HighlightLinkDestination()
        {
            bool isHighlightGreenNeeded = false;
            isHighlightGreenNeeded = ValidationResult == ValidationResult.Success;

            try
            {
                HighlightLinkedItemsHelper.HighlightPictureLinkDestination(_shape, isHighlightGreenNeeded);
            }
            catch (Exception e)
            {
                Logger.Default.Error(e);
            }
        }

        /// <summary>
        /// Returns what the helper reports, or false when it throws; the exception is only logged.
        /// </summary>
        public override bool UnHighlightLinkDestination()
        {
            try
            {
                bool isHighlightGreenNeeded = false;
                isHighlightGreenNeeded = ValidationResult == ValidationResult.Success;

                return HighlightLinkedItemsHelper.UnHighlightPictureLinkDestination(_shape, isHighlightGreenNeeded);
            }
            catch (Exception e)
            {
                Logger.Default.Error(e);
            }

            return false;
        }

        /// <summary>
        /// Unlike highlight and unhighlight, this always passes false for the green flag, whatever
        /// the validation result, and does not catch exceptions.
        /// </summary>
        public override bool IsLinkDestinationHighlighted(bool isRemoveCanExecuteAction)
        {
            return HighlightLinkedItemsHelper.IsPictureLinkDestinationHighlighted(_shape, false, isRemoveCanExecuteAction);
        }

        /// <summary>
        /// Releases each held wrapper and nulls the field so a second call skips it, then lets the
        /// base class clean up.
        /// </summary>
        public override void DisposeImpl()
        {
            if (_shape != null)
            {
                _shape.Dispose();
                _shape = null;
            }

            if (_destinationShape != null)
            {
                _destinationShape.Dispose();
                _destinationShape = null;
            }

            if (_rangeToInsertInto != null)
            {
                _rangeToInsertInto.Dispose();
                _rangeToInsertInto = null;
            }

            if (_doc != null)
            {
                _doc.Dispose();
                _doc = null;
            }

            base.DisposeImpl();
        }

        /// <summary>
        /// Forces the picture wrap option to inline and turns screen updating off, so the new
        /// picture arrives as an inline shape. If the user's wrap setting was not inline, the
        /// picture is then converted to a floating shape with the matching wrap style. The finally
        /// block puts the option and screen updating back and refreshes the screen even when
        /// pasting fails.
        /// </summary>
        public override void Insert(bool withLink, float offset)
        {
            // Each Insert produces a new _destinationShape, so any wrapper from an earlier call is
            // released first.
            if (_destinationShape != null)
            {
                _destinationShape.Dispose();
                _destinationShape = null;
            }

            using (OptionsWrapper options = _application.Options)
            {
                var originalPicWrapType = options.PictureWrapType;
                bool screenUpdating = _application.ScreenUpdating;
                try
                {
                    options.PictureWrapType = WordWrapTypeMerged.wdWrapMergeInline;
                    _application.ScreenUpdating = false;

                    int selectedNonInlineShapeCount = 0;
                    // Persistable links read their own full file name. Every other source uses the
                    // temp-file path built from the image's file name.
                    string fileName = (LinkInfo.SourceType == SourceType.PersistableLink) ? LinkInfo.FullFileName : TempFileManager.Instance.FilePathForName(LinkInfo.ImageInfo.FileName);
                    try
                    {
                        selectedNonInlineShapeCount = _shapeRange.Count; // if result is not 0 that means the source is a non-inline shape
                    }
                    catch (COMException oEx)
                    {
                        // COM errors with either of these two codes are absorbed and leave the
                        // count at 0, so PastePicture does not take the floating-shape branch. Any
                        // other COM error is rethrown.
                        if (-2146824090 != oEx.ErrorCode && -2146822436 != oEx.ErrorCode)
                        {
                            throw;
                        }
                    }

                    // Single mode inspects the range and selection; multi mode replaces the shapes
                    // given to the constructor.
                    if (!_isSendMultiple)
                    {
                        PastePicture(selectedNonInlineShapeCount, fileName);
                    }
                    else
                    {
                        PasteMultiplePictures(fileName);
                    }

                    // When the user's setting was inline, the pasted inline picture is already in
                    // its final form.
                    if (originalPicWrapType != WordWrapTypeMerged.wdWrapMergeInline)
                    {
                        if (_destinationShape is InlineShapeWrapper)
                        {
                            try
                            {
                                // The inline picture becomes a floating shape, gets the wrap style
                                // of the user's setting, and replaces _destinationShape. A COM
                                // error with this one code is absorbed and the picture stays
                                // inline; any other is rethrown.
                                var converted = (_destinationShape as InlineShapeWrapper).ConvertToShape();
                                this.SetCorrectPictureWrappingStyle(converted, originalPicWrapType);
                                this._destinationShape = converted;
                            }
                            catch (COMException exc)
                            {
                                if (exc.ErrorCode != -2147467259)
                                {
                                    throw;
                                }
                            }
                        }
                    }

                    // Moves the active window's selection one character to the right, as a move
                    // rather than an extension.
                    using (WindowWrapper appWindow = _doc.ActiveWindow)
                    {
                        using (SelectionWrapper appSelection = appWindow.Selection)
                        {
                            appSelection.MoveRight(WordUnits.wdCharacter, 1, WordMovementType.wdMove);
                        }
                    }

                    // Tagging needs _destinationShape, which the paste step above has just set.
                    if (withLink)
                    {
                        SetTagInfo();
                    }

                }
                finally
                {
                    // Runs on success and failure alike, so the user's wrap setting and screen
                    // updating are never left changed.
                    options.PictureWrapType = originalPicWrapType;
                    _application.ScreenUpdating = screenUpdating;
                    _application.ScreenRefresh();
                }
            }
        }

        /// <summary>
        /// Checked in this order: exactly one inline shape in the range is replaced in place;
        /// otherwise exactly one selected floating shape is replaced; otherwise a new inline
        /// picture is added at the range. For example, two inline shapes and no floating shapes
        /// lead to the new-picture branch.
        /// </summary>
        private void PastePicture(int nonInlineShapeCount, string filename)
        {
            using (InlineShapesWrapper inlineShapes = _rangeToInsertInto.InlineShapes)
            {
                if (inlineShapes.Count == 1)
                {
                    using (InlineShapeWrapper shapeToReplace = inlineShapes[0])
                    {
                        this.AddInLineShape(filename, inlineShapes, shapeToReplace);
                    }
                }
                else if (nonInlineShapeCount == 1)
                {
                    using (FloatingShapeWrapper shapeToReplace = _shapeRange[0])
                    {
                        this.AddFloatingShape(filename, shapeToReplace);
                    }
                }
                else
                {
                    this.AddInLinePictureForEmptySelection(filename, inlineShapes);
                }
            }
        }

        /// <summary>
        /// Both given shapes are replaced when both are set. Only when neither is set is a new
        /// picture added. Each replacement overwrites _destinationShape, so the floating one ends
        /// up stored if both exist.
        /// </summary>
        private void PasteMultiplePictures(string filename)
        {
            using (InlineShapesWrapper inlineShapes = _rangeToInsertInto.InlineShapes)
            {
                if (_inlineShape != null)
                {
                    this.AddInLineShape(filename, inlineShapes, _inlineShape);
                }
                if (_floatShape != null)
                {
                    this.AddFloatingShape(filename, _floatShape);
                }
                if (_inlineShape == null && _floatShape == null)
                {
                    this.AddInLinePictureForEmptySelection(filename, inlineShapes);
                }
            }
        }

        /// <summary>
        /// The source is updated before the tags are written, so the tagged link info reflects the
        /// refreshed source. The display tag is written last, from the same LinkInfo.
        /// </summary>
        private void SetTagInfo()
        {
            UpdateSource();
            TagLinkInfo(_destinationShape);
            WordUtils.SetDisplayTag(_doc, _destinationShape, LinkInfo);
        }

        /// <summary>
        /// Starts from the source image size and shrinks it only when it exceeds the text area.
        /// With a 612 x 792 page and 72-point margins the area is 468 x 648. A 400 x 300 image
        /// keeps its size, while an 800 x 600 image is too wide and is resized by ImageSizeHelper.
        /// </summary>
        private void AddInLinePictureForEmptySelection(string filename, InlineShapesWrapper inlineShapes)
        {
            ImageInfo newImageInfo = new ImageInfo()
            {
                Width = LinkInfo.ImageInfo.Width,
                Height = LinkInfo.ImageInfo.Height
            };
            using (SectionsWrapper sections = this._rangeToInsertInto.Sections)
            using (SectionWrapper section = sections[0])
            using (DocumentWrapper doc = this._rangeToInsertInto.Document)
            using (PageSetupWrapper pageSetup = !this._rangeToInsertInto.IsTextBox ? section.PageSetup : doc.PageSetup )
            {
                float width = pageSetup.PageWidth - pageSetup.LeftMargin - pageSetup.RightMargin;
                float height = pageSetup.PageHeight - pageSetup.TopMargin - pageSetup.BottomMargin;
                if (LinkInfo.ImageInfo.Height > height || LinkInfo.ImageInfo.Width > width)
                {
                    var destinationImage = new ImageInfo(width, height);
                    newImageInfo = ImageSizeHelper.GetDimensionsOfNewImage(new ImageHelperInputArgs
                    {
                        SourceImage = this.LinkInfo.ImageInfo,
                        DestinationImage = destinationImage,
                        SourceType = this.LinkInfo.SourceType,
                        DestinationParentSize = _pageDimensions,
                        DestinationLink = this,
                        DestinationTop = pageSetup.TopMargin,
                        DestinationLeft = pageSetup.LeftMargin,
                        LinkOperation = LinkOperation.Paste,
                    });
                }
            } 

            InlineShapeWrapper inlineShape = inlineShapes.AddPicture(filename, false, true, _rangeToInsertInto);
            // Both computed sizes are assigned before the aspect ratio is locked, so the new
            // picture has exactly the computed width and height.
            inlineShape.Width = newImageInfo.Width;
            inlineShape.Height = newImageInfo.Height;
            inlineShape.LockAspectRatio = TriState.True;
            this._destinationShape = inlineShape;
        }

        /// <summary>
        /// Places the new floating picture at the old shape's offset plus the anchor range's page
        /// position minus the page margins. For example, Left 20, anchor 150 from the page edge and
        /// a 72-point left margin give 20 + 78 = 98. The new picture is sized by ImageSizeHelper
        /// against the old shape's size and anchored to the same range, and only then is the old
        /// shape deleted.
        /// </summary>
        private void AddFloatingShape(string filename, FloatingShapeWrapper shapeToReplace)
        {
            using (RangeWrapper range = shapeToReplace.Range)
            {
                float dimensionLeft = shapeToReplace.Left;
                float dimensionTop = shapeToReplace.Top;
                using (SectionsWrapper sections = this._rangeToInsertInto.Sections)
                using (SectionWrapper section = sections[0])
                using (PageSetupWrapper pageSetup = section.PageSetup)
                {
                    float rangeLeft = (float)range.GetInformation(WordInformation.wdHorizontalPositionRelativeToPage);
                    float rangeTop = (float)range.GetInformation(WordInformation.wdVerticalPositionRelativeToPage);
                    dimensionLeft += (rangeLeft - pageSetup.LeftMargin);
                    dimensionTop += (rangeTop - pageSetup.TopMargin);
                }

                // The shape being replaced sets the target size that the helper fits the source
                // image to.
                var destinationImage = new ImageInfo(shapeToReplace.Width, shapeToReplace.Height);
                var newImageInfo = ImageSizeHelper.GetDimensionsOfNewImage(new ImageHelperInputArgs
                {
                    SourceImage = LinkInfo.ImageInfo,
                    DestinationImage = destinationImage,
                    SourceType = LinkInfo.SourceType,
                    DestinationParentSize = _pageDimensions,
                    DestinationLink = this,
                    DestinationTop = dimensionTop,
                    DestinationLeft = dimensionLeft,
                    LinkOperation = LinkOperation.Paste,
                });

                float width = newImageInfo.Width;
                float height = newImageInfo.Height;
                using (FloatingShapesWrapper floatingShapes = _doc.Shapes)
                {
                    FloatingShapeWrapper newShape = floatingShapes.AddPicture(filename, false, true, dimensionLeft, dimensionTop, width, height, range);
                    newShape.LockAspectRatio = TriState.True;
                    this._destinationShape = newShape;
                    // The old shape is deleted only after its replacement exists, so its range is
                    // still valid while AddPicture runs.
                    shapeToReplace.Delete();
                }
            }
        }

        /// <summary>
        /// Adds the new inline picture at the old shape's range, sized by ImageSizeHelper from the
        /// old shape's size and page position, locks its aspect ratio, stores it as
        /// _destinationShape, then deletes the old shape.
        /// </summary>
        private void AddInLineShape(string filename, InlineShapesWrapper inlineShapes, InlineShapeWrapper shapeToReplace)
        {
            using (RangeWrapper range = shapeToReplace.Range)
            {
                var destinationImage = new ImageInfo(shapeToReplace.Width, shapeToReplace.Height);
                var newImageInfo = ImageSizeHelper.GetDimensionsOfNewImage(new ImageHelperInputArgs
                {
                    SourceImage = LinkInfo.ImageInfo,
                    DestinationImage = destinationImage,
                    SourceType = LinkInfo.SourceType,
                    DestinationParentSize = _pageDimensions,
                    DestinationLink = this,
                    DestinationTop = (float)range.GetInformation(WordInformation.wdVerticalPositionRelativeToPage),
                    DestinationLeft = (float)range.GetInformation(WordInformation.wdHorizontalPositionRelativeToPage),
                    LinkOperation = LinkOperation.Paste,
                });

                InlineShapeWrapper shape = inlineShapes.AddPicture(filename, false, true, range);
                shape.Height = newImageInfo.Height;
                shape.Width = newImageInfo.Width;
                shape.LockAspectRatio = TriState.True;
                this._destinationShape = shape;
                shapeToReplace.Delete();
            }
        }

        /// <summary>
        /// Computes the usable text area as page size minus margins, e.g. 612 x 792 with 72-point
        /// margins on every side gives 468 x 648. Returns early once this instance's value is set.
        /// </summary>
        private void GetPageDimensions(DocumentWrapper docWrapper)
        {
            if (_pageDimensions != null)
            {
                return;
            }
            try
            {
                using (PageSetupWrapper pageSetup = docWrapper.PageSetup)
                {
                    float width = pageSetup.PageWidth - pageSetup.LeftMargin - pageSetup.RightMargin;
                    float height = pageSetup.PageHeight - pageSetup.TopMargin - pageSetup.BottomMargin;
                    _pageDimensions = new ImageInfo()
                    {
                        Width = width,
                        Height = height,
                    };
                }
            }
            catch (Exception)
            {
                // Any failure while reading page setup leaves a 0 x 0 area instead of null, so the
                // sizing helpers always receive an ImageInfo.
                _pageDimensions = new ImageInfo()
                {
                    Width = 0,
                    Height = 0
                };
            }
        }

        #endregion

        /// <summary>
        /// Switches to print view and inline picture wrap for the duration of the update and
        /// restores both in finally; screen updating is not touched here. Excel sources first
        /// refresh LinkInfo. Persistable links use their file name, and any other source leaves
        /// filename null. The old shape is then replaced, the new one is tagged and given to the
        /// validator, and two specific COM errors become validation results instead of exceptions.
        /// </summary>
        public override void Update()
        {
            using (WindowWrapper activeWndo = _doc.ActiveWindow)
            using (PaneWrapper pane = activeWndo.ActivePane)
            using (ViewWrapper view = pane.View)
            {
                var originalView = view.Type;
                using (OptionsWrapper wordOptions = _application.Options)
                {
                    var originalPicWrapType = wordOptions.PictureWrapType;
                    try
                    {
                        // Print view is set before any position or seek-view work in the update
                        // paths.
                        view.Type = WordViewType.wdPrintView;
                        wordOptions.PictureWrapType = WordWrapTypeMerged.wdWrapMergeInline;

                        string filename = null;

                        if (this.LinkInfo.IsExcelSource())
                        {
                            // LinkInfo is replaced with refreshed data, and the temp file path is
                            // taken from the refreshed image info.
                            LinkInfo = ExcelLinkManager.GetUpdatedLinkInfo(this, false, LinkOperation.Update);
                            filename = TempFileManager.Instance.FilePathForName(this.LinkInfo.ImageInfo.FileName);
                        }
                        else
                        {
                            if (LinkInfo.SourceType == SourceType.PersistableLink)
                            {
                                filename = this.LinkInfo.FullFileName;
                            }
                        }

                        try
                        {
                            // A range longer than one character is collapsed to its last
                            // character. For example, Start 10 and End 15 becomes Start 14, so the
                            // new picture goes at the end of the old range and does not replace
                            // its content. Null and one-character ranges are left as they are.
                            if (this._rangeToInsertInto != null && _rangeToInsertInto.End - _rangeToInsertInto.Start > 1)
                            {
                                _rangeToInsertInto.Start = _rangeToInsertInto.End - 1;
                            }
                            IDestinationShapeWrapper newShape;
                            var inlineShape = _shape as DestinationInlineShapeWrapper;
                            // Inline destinations, including those in text boxes, go through
                            // UpdateInlineShapeImpl. Everything else is treated as a floating
                            // destination.
                            if (inlineShape != null)
                            {
                                newShape = this.UpdateInlineShapeImpl(inlineShape, filename);
                            }
                            else
                            {
                                newShape = this.UpdateFloatingShapeImpl(_shape as DestinationFloatingShapeWrapper, filename);
                            }
                            // The display-id tag is read from the old _shape, so this must happen
                            // before the old wrapper is disposed and replaced below.
                            this.TagLinkInfo(newShape);
                            newShape.SetTag("MELMEFENId", _shape.DestinationDisplayId);
                            (_destinationValidator as WordPictureDestinationValidator).ReplaceDestinationOnUpdate(_shape, newShape);
                            // The old wrapper is released and the new one becomes _shape, which
                            // the properties and later updates read from.
                            if (_shape != null)
                            {
                                _shape.Dispose();
                                _shape = null;
                            }
                            _shape = newShape;
                        }
                        catch (COMException exc)
                        {
                            // This code is reported as a footnote/endnote validation failure and
                            // the update stops without rethrowing.
                            if (exc.ErrorCode == -2147467259)
                            {
                                ValidationResult = ValidationResult.LinkObjectIsInFootnoteEndnote;
                                ValidationErrorMessage = ResourceStrings.General_Validation_ChangeLink_LinkObjectIsInFootnoteEndnote;
                            }
                            else if (exc.ErrorCode == -2146822393)
                            {
                                // This code is reported as an object in a protected section.
                                ValidationResult = ValidationResult.LinkedObjectOnProtectedSectionDocument;
                                ValidationErrorMessage = ResourceStrings.General_Validation_LinkedObjectIsNotVisibleInDocument;
                            }
                            else
                            {
                                // Every other COM error is logged and rethrown.
                                Logger.Default.Error(exc);
                                throw;
                            }
                        }
                    }
                    finally
                    {
                        // Restores the view type and wrap option captured before the try, whether
                        // the update succeeded or not.
                        view.Type = originalView;
                        wordOptions.PictureWrapType = originalPicWrapType;

                    }

                }

            }
        }

        /// <summary>
        /// Writes the serialized LinkInfo under its tag name on the current shape and clears the
        /// cached source validator, so it is rebuilt from the new info.
        /// </summary>
        public override void UpdateLinkInfo()
        {
            _shape.SetTag(LinkInfo.TagName, LinkInfo.ToString());
            _sourceValidator = null;
        }

        /// <summary>
        /// Removes the older "MELMEFENLink" tag before writing the tag under the current name.
        /// </summary>
        public override void UpgradeLinkInfo()
        {
            _shape.DeleteTag("MELMEFENLink");
            UpdateLinkInfo();
        }

        /// <summary>
        /// Removes the link tag, then clears the highlight, passing true for the green flag.
        /// </summary>
        public override void Unlink()
        {
            _shape.DeleteTag(LinkInfo.TagName);
            HighlightLinkedItemsHelper.UnHighlightPictureLinkDestination(_shape, true);
        }

        /// <summary>
        /// Selects the linked shape if one is held, otherwise the shape from the last Insert. A COM
        /// error with this code is logged and absorbed; any other is rethrown.
        /// </summary>
        public override void GoToDestination()
        {
            try
            {
                if (_shape != null)
                {
                    _shape.Select();
                }
                else if (_destinationShape != null)
                {
                    _destinationShape.Select();
                }
            }
            catch (COMException ex)
            {
                if (ex.ErrorCode == -2146822393)
                {
                    Logger.Default.Error(ex);
                }
                else
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Creates a new instance through the shape constructor, with a cloned LinkInfo and the
        /// same _shape wrapper object.
        /// </summary>
        public override ILinkDestination Clone()
        {
            return new WordPictureLinkDestination(_application, LinkInfo.Clone(), _shape);
        }

        /// <summary>
        /// Selects the anchor range and sets the matching seek view. The old shape's format is
        /// captured before it is removed. A new picture is added inline at the anchor and converted
        /// to a floating shape, the old shape is deleted, and then the captured format is applied
        /// to the new one.
        /// </summary>
        private DestinationFloatingShapeWrapper UpdateFloatingShapeImpl(DestinationFloatingShapeWrapper floatingShape, string filename)
        {
            using (RangeWrapper shapeRange = floatingShape.Range)
            using (InlineShapesWrapper inlineShapes = shapeRange.InlineShapes)
            {
                shapeRange.Select();

                ViewWrapper.SetCorrectSeekView(shapeRange);
                // The constructor reads the old shape and computes the new size, so it must run
                // while the old shape still exists.
                FloatingShapeFormat format = new FloatingShapeFormat(floatingShape, LinkInfo, this);
                FloatingShapeWrapper updatedShape = inlineShapes.AddPicture(filename, false, true, shapeRange).ConvertToShape();
                // On Office 2007 the old shape is found again by the name and alt text the format
                // captured, instead of being deleted through its wrapper.
                if (RegistryOfficeSettings.Default.MsoVersion == MsoVersion.Office2007) // MSoVersion 12 is Office2007
                {
                    DeleteFloatingShapeByNameAndAltText(updatedShape, format.oldAltText, format.oldName);
                }
                else
                {
                    floatingShape.Delete();
                }
                
                // Applies the captured size, position and styles, then releases the format
                // wrappers held from the old shape.
                format.ApplyFormatAndDisposeWrappers(updatedShape);
                return new DestinationFloatingShapeWrapper(updatedShape.GetUnsafeFloatingShapeWrapper());
            }
        }

        /// <summary>
        /// Sets the seek view, captures the old format, adds and sizes the new picture, deletes the
        /// old one, then selects the new picture and reapplies the format. The returned wrapper is
        /// built from the new shape before the using block disposes it.
        /// </summary>
        private DestinationInlineShapeWrapper UpdateInlineShape(DestinationInlineShapeWrapper inlineShape, string filename)
        {
            this.SetSeekView(inlineShape);
            InlineShapeFormat format = new InlineShapeFormat(inlineShape);
            using (InlineShapeWrapper newInlineShape = GetDestinationFromInlineShape(filename, inlineShape))
            {
                inlineShape.Delete();
                newInlineShape.Select();
                format.ApplyFormat(newInlineShape, LinkInfo);
                return DestinationInlineShapeWrapper.GetTopLevelDestinationInlineShapeWrapperFromInlineShapeWrapper(newInlineShape);
            }
        }

        /// <summary>
        /// Sizes the new picture with ImageSizeHelper from the old shape's size and page position
        /// as an Update operation. The picture is added at _rangeToInsertInto, which Update may
        /// already have collapsed. The caller owns the returned shape.
        /// </summary>
        private InlineShapeWrapper GetDestinationFromInlineShape(string filename, DestinationInlineShapeWrapper inlineShape)
        {
            using (InlineShapesWrapper inlineShapes = _rangeToInsertInto.InlineShapes)
            {
                ImageInfo newImageInfo;
                using (RangeWrapper oldDestinationRange = inlineShape.Range)
                {
                    var destinationImage = new ImageInfo(inlineShape.Width, inlineShape.Height);
                    newImageInfo = ImageSizeHelper.GetDimensionsOfNewImage(new ImageHelperInputArgs
                    {
                        SourceImage = this.LinkInfo.ImageInfo,
                        DestinationImage = destinationImage,
                        SourceType = LinkInfo.SourceType,
                        DestinationParentSize = _pageDimensions,
                        DestinationLink = this,
                        DestinationTop = (float)oldDestinationRange.GetInformation(WordInformation.wdVerticalPositionRelativeToPage),
                        DestinationLeft = (float)oldDestinationRange.GetInformation(WordInformation.wdHorizontalPositionRelativeToPage),
                        LinkOperation = LinkOperation.Update,
                    });
                }

                InlineShapeWrapper shape = inlineShapes.AddPicture(filename, false, true, _rangeToInsertInto);
                shape.Width = newImageInfo.Width;
                shape.Height = newImageInfo.Height;

                return shape;
            }
        }

        /// <summary>
        /// Inline shapes in a text frame story use the text box path; all others use the plain
        /// inline path.
        /// </summary>
        private DestinationInlineShapeWrapper UpdateInlineShapeImpl(DestinationInlineShapeWrapper inlineShape, string filename)
        {
            if (this._rangeToInsertInto.StoryType == WordStoryType.wdTextFrameStory)
            {
                return UpdateTextBoxInlineShape(inlineShape, filename);
            }
            return UpdateInlineShape(inlineShape, filename);
        }

        /// <summary>
        /// Builds the new picture in the story for the current seek view and applies the old
        /// format. It then cuts the picture, deletes the old shape and pastes the picture into
        /// _rangeToInsertInto. It returns the first inline shape of that range, or the uncut
        /// picture's wrapper when the range holds none.
        /// </summary>
        private DestinationInlineShapeWrapper UpdateTextBoxInlineShape(DestinationInlineShapeWrapper inlineShape, string filename)
        {
            this.SetSeekView(inlineShape);
            InlineShapeFormat format = new InlineShapeFormat(inlineShape);
            using (var newInlineShape = GetDestinationFromTextBoxInlineShape(filename, inlineShape))
            {
                format.ApplyFormat(newInlineShape, LinkInfo);
                newInlineShape.Select();

                using (var inlineRange = newInlineShape.Range)
                {
                    inlineRange.Select();
                    // The cut puts the formatted picture on the clipboard; the Paste below places
                    // it after the old shape is gone.
                    inlineRange.Cut();

                    // On Office 2007 the old shape is removed by deleting the selection; otherwise
                    // through its wrapper.
                    if (RegistryOfficeSettings.Default.MsoVersion == MsoVersion.Office2007)// MSoVersion 12 is Office2007
                    {
                        inlineShape.Select();
                        using (var selection = _doc.Selection)
                        {
                            selection.Delete();
                        }
                    }
                    else
                    {

                        inlineShape.Select();
                        inlineShape.Delete();
                    }

                    _rangeToInsertInto.Paste();
                }
                // Uses Count to decide whether the pasted picture is found in the range before
                // indexing into it.
                using (var inlineShapes = _rangeToInsertInto.InlineShapes)
                {
                    return DestinationInlineShapeWrapper.GetTopLevelDestinationInlineShapeWrapperFromInlineShapeWrapper(
                        inlineShapes.Count > 0 ? _rangeToInsertInto.InlineShapes[0] : newInlineShape);
                }
            }
        }

        /// <summary>
        /// Works out the story from the current seek view and adds the picture through that story's
        /// inline shapes collection at _rangeToInsertInto. The picture is sized with
        /// ImageSizeHelper from the old shape's size and page position.
        /// </summary>
        private InlineShapeWrapper GetDestinationFromTextBoxInlineShape(string filename, InlineShapeWrapper inlineShape)
        {
            WordStoryType storyType = this.GetStoryRangeByWordSeekView();
            using (var storyRanges = _doc.StoryRanges)
            using (var storyRange = storyRanges[storyType])
            using (var inlineShapeContaner = storyRange.InlineShapes)
            using (var inlineRange = inlineShape.Range)
            {
                var adjustBy = new ImageInfo()
                {
                    Width = inlineShape.Width,
                    Height = inlineShape.Height
                };
                var dimentions = ImageSizeHelper.GetDimensionsOfNewImage(new ImageHelperInputArgs
                {
                    SourceImage = LinkInfo.ImageInfo,
                    DestinationImage = adjustBy,
                    SourceType = LinkInfo.SourceType,
                    DestinationParentSize = _pageDimensions,
                    DestinationLink = this,
                    DestinationTop = (float)inlineRange.GetInformation(WordInformation.wdVerticalPositionRelativeToPage),
                    DestinationLeft = (float)inlineRange.GetInformation(WordInformation.wdHorizontalPositionRelativeToPage),
                    LinkOperation = LinkOperation.Update,
                });

                InlineShapeWrapper shape = inlineShapeContaner.AddPicture(filename, false, true, _rangeToInsertInto);
                shape.Width = dimentions.Width;
                shape.Height = dimentions.Height;

                return shape;
            }
        }

        /// <summary>
        /// Selects the destination range first, so the seek view set next matches the story the
        /// shape lives in.
        /// </summary>
        private void SetSeekView(DestinationInlineShapeWrapper inlineShape)
        {
            using (var dest = inlineShape.DestinationRange)
            {
                dest.Select();
                ViewWrapper.SetCorrectSeekView(dest);
            }
        }

        /// <summary>
        /// Header and footer seek views map to their stories. Every other seek view, including the
        /// main document, maps to the main text story.
        /// </summary>
        private WordStoryType GetStoryRangeByWordSeekView()
        {
            using (var wndw = _doc.ActiveWindow)
            using (var pane = wndw.ActivePane)
            using (var view = pane.View)
            {
                switch (view.SeekView)
                {
                    case WordSeekView.wdSeekPrimaryHeader:
                        return WordStoryType.wdPrimaryHeaderStory;
                    case WordSeekView.wdSeekPrimaryFooter:
                        return WordStoryType.wdPrimaryFooterStory;
                    case WordSeekView.wdSeekFirstPageHeader:
                        return WordStoryType.wdFirstPageHeaderStory;
                    case WordSeekView.wdSeekFirstPageFooter:
                        return WordStoryType.wdFirstPageFooterStory;
                    case WordSeekView.wdSeekEvenPagesHeader:
                        return WordStoryType.wdEvenPagesHeaderStory;
                    case WordSeekView.wdSeekEvenPagesFooter:
                        return WordStoryType.wdEvenPagesFooterStory;
                    default:
                        return WordStoryType.wdMainTextStory;
                }
            }
        }

        /// <summary>
        /// Maps the merged wrap option onto the shape's wrap type. Any value not listed, including
        /// the inline option, gives inline wrapping.
        /// </summary>
        public void SetCorrectPictureWrappingStyle(FloatingShapeWrapper shape, WordWrapTypeMerged pictureWrapType)
        {
            using (WrapFormatWrapper shapeWrapType = shape.WrapFormat)
            {
                switch (pictureWrapType)
                {
                    case WordWrapTypeMerged.wdWrapMergeTight:
                        shapeWrapType.Type = WordWrapType.wdWrapTight;
                        break;
                    case WordWrapTypeMerged.wdWrapMergeSquare:
                        shapeWrapType.Type = WordWrapType.wdWrapSquare;
                        break;
                    case WordWrapTypeMerged.wdWrapMergeTopBottom:
                        shapeWrapType.Type = WordWrapType.wdWrapTopBottom;
                        break;
                    case WordWrapTypeMerged.wdWrapMergeThrough:
                        shapeWrapType.Type = WordWrapType.wdWrapThrough;
                        break;
                    case WordWrapTypeMerged.wdWrapMergeBehind:
                        shapeWrapType.Type = WordWrapType.wdWrapBehind;
                        break;
                    case WordWrapTypeMerged.wdWrapMergeFront:
                        shapeWrapType.Type = WordWrapType.wdWrapFront;
                        break;
                    default:
                        shapeWrapType.Type = WordWrapType.wdWrapInline;
                        break;
                }
            }
        }

        /// <summary>
        /// Main-text shapes are searched in the document's Shapes collection. Others are searched
        /// in the story for the current seek view. The first shape whose alt text and name both
        /// match is deleted and the search stops, and each enumerated wrapper is disposed by its
        /// using block. When nothing matches, nothing is deleted.
        /// </summary>
        public void DeleteFloatingShapeByNameAndAltText(FloatingShapeWrapper destination, string shapeAlternativeText, string shapeName)
        {
            using (RangeWrapper range = destination.Range)
            {
                if (range.StoryType == WordStoryType.wdMainTextStory)
                {
                    foreach (FloatingShapeWrapper shape in _doc.Shapes)
                    {
                        using (shape)
                        {
                            if (shapeAlternativeText.Equals(shape.AlternativeText) && shapeName.Equals(shape.Name))
                            {
                                shape.Delete();
                                break;
                            }
                        }
                    }
                }
                else
                {
                    WordStoryType storyType = GetStoryRangeByWordSeekView();

                    using (RangeWrapper storyRange = _doc.StoryRanges[storyType])
                    {
                        if (storyRange != null)
                        {
                            foreach (FloatingShapeWrapper shape in storyRange.ShapeRange)
                            {
                                using (shape)
                                {
                                    if (shapeAlternativeText.Equals(shape.AlternativeText) && shapeName.Equals(shape.Name))
                                    {
                                        shape.Delete();
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        #region Format Classes

        /// <summary>
        /// Captures a floating shape's layout and styles when constructed, and computes the new
        /// picture's size at that moment. ApplyFormatAndDisposeWrappers writes them to the
        /// replacement and then disposes the format wrappers it kept from the old shape.
        /// </summary>
        protected class FloatingShapeFormat
        {
            #region Properties

            /// <summary>
            /// Public so the caller can locate the old shape again by name and alt text.
            /// </summary>
            public string oldAltText = "";
            public string oldName = "";

            #endregion

            #region Internal data
            private float left;
            private float top;
            private float width;
            private float height;
            private float oldRotation;

            /// <summary>
            /// Live format wrappers from the old shape, held until ApplyFormatAndDisposeWrappers
            /// disposes them.
            /// </summary>
            private FillFormatWrapper oldFill;
            private PictureFormatWrapper oldPictureFormat;
            private LineFormatWrapper oldLineFormat;
            private WrapFormatWrapper oldWrapFormat;
            private TriState oldLockAspectRatio;

            private WordRelativeHorizontalPosition oldRelativeHorizontalPosition;
            private WordRelativeVerticalPosition oldRelativeVerticalPosition;

            /// <summary>
            /// These defaults stay in place when the old fill or line is not visible.
            /// </summary>
            private bool oldFillVisible = false;
            private int oldFillForeColor = 0;
            private float oldTransparency = 0f;

            private float oldBrightness = 0f;
            private float oldContrast = 0f;

            private bool oldLineVisible = false;
            private int oldLineColor = 0;
            private LineDashStyle oldDashStyle = LineDashStyle.msoLineDash;
            private LineStyle oldLineStyle = LineStyle.msoLineSingle;
            private float oldLineWeight = 0f;
            private float oldLineTransparency = 0f;

            private ImageInfo newImageDimensions;

            private float _distanceBottom = 0f;
            private float _distanceLeft = 0f;
            private float _distanceRight = 0f;
            private float _distanceTop = 0f;
            private WordWrapType _type = WordWrapType.wdWrapInline;
            private WordWrapSideType _side = WordWrapSideType.wdWrapBoth;

            private ILinkDestination linkDestination;

            #endregion

            #region Constructors

            public FloatingShapeFormat(FloatingShapeWrapper floatingShape, LinkInfo linkInfo, ILinkDestination linkDestination)
            {
                this.linkDestination = linkDestination;
                this.CopyFormat(floatingShape, linkInfo);
            }

            #endregion

            #region Methods

            /// <summary>
            /// Selects the old shape, then records position, size, rotation, identity, reference
            /// frames, fill, picture, line and wrap settings. Fill color and line details are read
            /// only when those parts are visible.
            /// </summary>
            private void CopyFormat(FloatingShapeWrapper floatingShape, LinkInfo linkInfo)
            {
                floatingShape.Select();
                left = floatingShape.Left;
                top = floatingShape.Top;
                width = floatingShape.Width;
                height = floatingShape.Height;
                oldRotation = floatingShape.Rotation;
                oldName = floatingShape.Name;
                oldAltText = floatingShape.AlternativeText;
                oldFill = floatingShape.Fill;
                oldPictureFormat = floatingShape.PictureFormat;
                oldLineFormat = floatingShape.Line;
                oldWrapFormat = floatingShape.WrapFormat;
                oldLockAspectRatio = floatingShape.LockAspectRatio;
                oldRelativeHorizontalPosition = floatingShape.RelativeHorizontalPosition;
                oldRelativeVerticalPosition = floatingShape.RelativeVerticalPosition;

                if (oldFill.Visible == TriState.True)
                {
                    using (ColorFormatWrapper color = oldFill.Color)
                    {
                        oldFillForeColor = color.RGB;
                    }
                    oldFillVisible = true;
                }
                oldTransparency = oldFill.Transparency;
                oldBrightness = oldPictureFormat.Brightness;
                oldContrast = oldPictureFormat.Contrast;
                if (oldLineFormat.Visible == TriState.True)
                {
                    oldLineVisible = true;
                    oldLineColor = oldLineFormat.Color.RGB;
                    oldDashStyle = oldLineFormat.DashStyle;
                    oldLineStyle = oldLineFormat.Style;
                    oldLineWeight = oldLineFormat.Weight;
                    oldLineTransparency = oldLineFormat.Transparency;
                }
                _distanceBottom = oldWrapFormat.DistanceBottom;
                _distanceLeft = oldWrapFormat.DistanceLeft;
                _distanceRight = oldWrapFormat.DistanceRight;
                _distanceTop = oldWrapFormat.DistanceTop;
                _type = oldWrapFormat.Type;
                _side = oldWrapFormat.Side;
                // The new size is fitted to the old shape's size and position, using the outer
                // destination's page area. linkDestination must be a WordPictureLinkDestination or
                // the cast throws.
                var imageHelperInputArgs = new ImageHelperInputArgs
                {
                    SourceImage = linkInfo.ImageInfo,
                    DestinationImage = new ImageInfo(width, height),
                    SourceType = linkInfo.SourceType,
                    DestinationParentSize = ((WordPictureLinkDestination)linkDestination)._pageDimensions,
                    DestinationLink = linkDestination,
                    DestinationTop = top,
                    DestinationLeft = left,
                    LinkOperation = LinkOperation.Update,
                };
                newImageDimensions = ImageSizeHelper.GetDimensionsOfNewImage(imageHelperInputArgs);
            }

            /// <summary>
            /// Size is set first, then the horizontal and vertical reference frames, then Left and
            /// Top, so the saved coordinates are applied against the restored frames.
            /// </summary>
            public void ApplyFormatAndDisposeWrappers(FloatingShapeWrapper floatingShape)
            {
                floatingShape.Select();
                floatingShape.Width = newImageDimensions.Width;
                floatingShape.Height = newImageDimensions.Height;
                floatingShape.RelativeHorizontalPosition = oldRelativeHorizontalPosition;
                floatingShape.RelativeVerticalPosition = oldRelativeVerticalPosition;
                floatingShape.Left = left;
                floatingShape.Top = top;
                floatingShape.AlternativeText = oldAltText;
                floatingShape.Rotation = oldRotation;

                // Transparency is always restored. Fill color and visibility are restored only
                // when the old fill was visible.
                using (FillFormatWrapper fill = floatingShape.Fill)
                {
                    fill.Transparency = oldTransparency;
                    if (oldFillVisible)
                    {
                        using (ColorFormatWrapper color = fill.Color)
                        {
                            color.RGB = oldFillForeColor;
                        }
                        fill.Visible = TriState.True;
                    }
                }

                using (PictureFormatWrapper format = floatingShape.PictureFormat)
                {
                    format.Brightness = oldBrightness;
                    format.Contrast = oldContrast;
                }

                // Line settings are copied only when the old line was visible; otherwise the new
                // shape's line is left as it is.
                if (oldLineVisible)
                {
                    using (LineFormatWrapper line = floatingShape.Line)
                    {
                        line.Visible = TriState.True;
                        line.Color.RGB = oldLineColor;
                        line.DashStyle = oldDashStyle;
                        line.Style = oldLineStyle;
                        line.Weight = oldLineWeight;
                        line.Transparency = oldLineTransparency;
                    }
                }

                // Restores wrap distances, wrap type and wrap side captured from the old shape.
                using (WrapFormatWrapper wrapFormat = floatingShape.WrapFormat)
                {
                    wrapFormat.DistanceBottom = this._distanceBottom;
                    wrapFormat.DistanceLeft = this._distanceLeft;
                    wrapFormat.DistanceRight = this._distanceRight;
                    wrapFormat.DistanceTop = this._distanceTop;
                    wrapFormat.Type = this._type;
                    wrapFormat.Side = this._side;
                }
                // Aspect lock is restored only after width and height are already set.
                floatingShape.LockAspectRatio = oldLockAspectRatio;

                // Releases the wrappers held since CopyFormat; a second call would reuse disposed
                // wrappers.
                if (oldFill != null)
                {
                    oldFill.Dispose();
                }
                if (oldPictureFormat != null)
                {
                    oldPictureFormat.Dispose();
                }
                if (oldLineFormat != null)
                {
                    oldLineFormat.Dispose();
                }
                if (oldWrapFormat != null)
                {
                    oldWrapFormat.Dispose();
                }
            }
            #endregion
        }

        /// <summary>
        /// Captures an inline shape's alt text, aspect lock, fill, picture and line settings, and
        /// writes them to a replacement. Size is not applied here; callers size the new picture
        /// before ApplyFormat.
        /// </summary>
        protected class InlineShapeFormat
        {
            #region Internal data

            private string oldAltText = "";

            private bool oldFillVisible = false;
            private int oldFillForeColor = 0;
            private float oldHeight = 0f;
            private float oldWidth = 0f;
            private TriState oldLockAspectRatio;
            private float oldTransparency = 0f;
            private float oldBrightness = 0f;
            private float oldContrast = 0f;

            private bool oldLineVisible = false;
            private int oldLineColor = 0;
            private LineDashStyle oldDashStyle = LineDashStyle.msoLineDash;
            private LineStyle oldLineStyle = LineStyle.msoLineSingle;
            private float oldLineWeight = 0;

            #endregion

            #region Constructors

            public InlineShapeFormat(InlineShapeWrapper inlineShape)
            {
                this.CopyFormat(inlineShape);
            }

            #endregion

            #region Methods

            /// <summary>
            /// Reads each format part in its own using block. Invisible fill or line resets the
            /// matching fields to their defaults.
            /// </summary>
            private void CopyFormat(InlineShapeWrapper inlineShape)
            {
                oldAltText = inlineShape.AlternativeText;
                oldHeight = inlineShape.Height;
                oldWidth = inlineShape.Width;
                oldLockAspectRatio = inlineShape.LockAspectRatio;

                using (FillFormatWrapper inlineShapeFill = inlineShape.Fill)
                {
                    oldTransparency = inlineShapeFill.Transparency;
                    if (inlineShapeFill.Visible == TriState.True)
                    {
                        oldFillVisible = true;
                        using (ColorFormatWrapper color = inlineShapeFill.Color)
                        {
                            oldFillForeColor = color.RGB;
                        }
                    }
                    else
                    {
                        oldFillVisible = false;
                        oldFillForeColor = 0;
                    }
                }
                using (PictureFormatWrapper inlineShapePicFormat = inlineShape.PictureFormat)
                {
                    oldBrightness = inlineShapePicFormat.Brightness;
                    oldContrast = inlineShapePicFormat.Contrast;
                }
                using (LineFormatWrapper inlineShapeLineFormat = inlineShape.Line)
                {
                    if (inlineShapeLineFormat.Visible == TriState.True)
                    {
                        oldLineVisible = true;
                        oldLineColor = inlineShapeLineFormat.Color.RGB;
                        oldDashStyle = inlineShapeLineFormat.DashStyle;
                        oldLineStyle = inlineShapeLineFormat.Style;
                        oldLineWeight = inlineShapeLineFormat.Weight;
                    }
                    else
                    {
                        oldLineVisible = false;
                        oldLineColor = 0;
                        oldDashStyle = LineDashStyle.msoLineDash;
                        oldLineStyle = LineStyle.msoLineSingle;
                        oldLineWeight = 0;
                    }
                }
            }

            /// <summary>
            /// Callers set the new picture's size before this, so restoring the aspect lock here
            /// does not resize it. Fill color and line settings are written only when they were
            /// visible on the old shape.
            /// </summary>
            public void ApplyFormat(InlineShapeWrapper inlineShape, LinkInfo linkInfo)
            {
                inlineShape.AlternativeText = oldAltText;
                inlineShape.LockAspectRatio = oldLockAspectRatio;

                using (FillFormatWrapper inlineShapeFill = inlineShape.Fill)
                {
                    inlineShapeFill.Transparency = oldTransparency;
                    if (oldFillVisible)
                    {
                        using (ColorFormatWrapper color = inlineShapeFill.Color)
                        {
                            color.RGB = oldFillForeColor;
                        }
                        inlineShapeFill.Visible = TriState.True;
                    }
                }
                using (PictureFormatWrapper inlineShapePicWrapper = inlineShape.PictureFormat)
                {
                    inlineShapePicWrapper.Brightness = oldBrightness;
                    inlineShapePicWrapper.Contrast = oldContrast;
                }

                if (oldLineVisible)
                {
                    using (LineFormatWrapper inlineShapeLineFormat = inlineShape.Line)
                    {
                        inlineShapeLineFormat.Visible = TriState.True;
                        inlineShapeLineFormat.Color.RGB = oldLineColor;
                        inlineShapeLineFormat.DashStyle = oldDashStyle;
                        inlineShapeLineFormat.Style = oldLineStyle;
                        inlineShapeLineFormat.Weight = oldLineWeight;
                        inlineShapeLineFormat.Transparency = oldTransparency;
                    }
                }
            }

            #endregion
        }

        #endregion Format Classes
    }
}
