using System;
using System.Collections.Generic;
using FENDALIO.ComWrappers;
using FENDALIO.OfficeWrappers;
using Microsoft.Office.Interop.PowerPoint;
using ComWrappers = FENDALIO.ComWrappers;
using Logger = FENDALIO.Logging.Logger;
using TraceLogger = FENDALIO.Logging.TraceLogger;
using TraceEventType = System.Diagnostics.TraceEventType;
using System.Runtime.InteropServices;

using OfficeWrapperEnums = FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using PlaceHolderType = Microsoft.Office.Interop.PowerPoint.PpPlaceholderType;



using ClipboardState = FENDALIO.WindowsHelper.ClipboardState;
using TraceCategory = FENDALIO.Logging.TraceCategory;

namespace FENDALIO.PowerPointWrappers
{
    public class SlideWrapper : ComWrapper<Slide>, IPage<ApplicationWrapper>, ITags
    {
        /// <summary>
        /// Created lazily and cached for the slide wrapper's whole lifetime. It is released in
        /// Dispose.
        /// </summary>
        private TagsWrapper _tags;

        public static SlideWrapper CreateWrapper(Slide wrappedObject)
        {
            SlideWrapper slideWrapper = WrapperPoolsManager.GetWrapper(typeof(SlideWrapper)) as SlideWrapper;

            if (slideWrapper != null)
            {
                slideWrapper.Initialize(wrappedObject);
            }
            else
            {
                slideWrapper = new SlideWrapper(wrappedObject);
            }

            return slideWrapper;
        }

        private SlideWrapper(Slide wrappedObject) : base(wrappedObject)
        {
        }

        public Slide GetUnsafeSlide()
        {
            return WrappedObject;
        }

        /// <summary>
        /// Caches shapes by the name or id that found them. This wrapper owns the cached wrappers
        /// and disposes them in Dispose.
        /// </summary>
        private Dictionary<string, ShapeWrapper> shapeDict = new Dictionary<string, ShapeWrapper>();

        public override void Dispose()
        {
            // The cached tags and shape wrappers are released before base.Dispose, which releases
            // the slide they came from.
            if (_tags != null)
            { 
                _tags.Dispose();
                _tags = null;
            }
            foreach (ShapeWrapper shape in shapeDict.Values)
            { 
                shape.Dispose();
            }
            shapeDict.Clear();

            base.Dispose();
        }

        private TagsWrapper GetTagsWrapper
        {
            get
            {
                if (_tags == null)
                {
                    _tags = TagsWrapper.CreateWrapper(WrappedObject.Tags);
                }

                return _tags;
            }
        }
        
        #region IPage<ApplicationWrapper> Members

        public ShapesWrapper Shapes
        {
            get { return ShapesWrapper.CreateWrapper(WrappedObject.Shapes); }
        }

        public HyperlinksWrapper Hyperlinks
        {
            get { return HyperlinksWrapper.CreateWrapper(WrappedObject.Hyperlinks); }
        }

        public SlideShowTransitionWrapper SlideShowTransition
        {
            get { return SlideShowTransitionWrapper.CreateWrapper(WrappedObject.SlideShowTransition); }
        }

        public CommentsWrapper Comments
        {
            get { return CommentsWrapper.CreateWrapper(WrappedObject.Comments); }
        }

        /// <summary>
        /// Name of the slide
        /// </summary>
        public string Name
        {
            get { return WrappedObject.Name; }
            set { WrappedObject.Name = value; }
        }

        /// <summary>
        /// Slide Layout
        /// </summary>
        public PpSlideLayout Layout
        {
            get { return WrappedObject.Layout; }
            set { WrappedObject.Layout = value; }
        }

        /// <summary>
        /// Application Reference for the slide
        /// </summary>
        public ApplicationWrapper Application
        {
            get { return ApplicationWrapper.CreateWrapper(WrappedObject.Application); }
        }

        /// <summary>
        /// Parent PPT
        /// </summary>
        public PresentationWrapper Parent
        {
            get
            {
                object parentObject = WrappedObject.Parent;
                if (parentObject is Microsoft.Office.Interop.PowerPoint.Presentation)
                {
                    return PresentationWrapper.CreateWrapper((Microsoft.Office.Interop.PowerPoint.Presentation)parentObject);
                }

                // A parent that is not a Presentation is released here so that the COM reference
                // does not leak.
                ComWrappers.ComWrapperHelperFunctions.SafeComRelease(parentObject);
                parentObject = null;

                return null;
            }
        }

        /// <summary>
        /// ID for the slide.
        /// </summary>
        public int SlideId
        {
            get { return WrappedObject.SlideID; }
        }

        /// <summary>
        /// Slide number within the parent presentation. it starts from 1.
        /// </summary>
        public int SlideIndex
        {
            get { return WrappedObject.SlideIndex; }
        }

        /// <summary>
        /// Visual slide number of the slide as it appears on the slide. Might not start from 1.
        /// </summary>
        public int SlideNumber
        {
            get { return WrappedObject.SlideNumber; }
        }

        /// <summary>
        /// ThemeColorScheme as ThemeColorScheme object.
        /// </summary>
        public FENDALIO.OfficeWrappers.ThemeColorScheme ThemeColorScheme
        {
            get { return FENDALIO.OfficeWrappers.ThemeColorScheme.CreateWrapper(WrappedObject.ThemeColorScheme); }
        }

        /// <summary>
        /// Select
        /// </summary>
        public void Select()
        {
            WrappedObject.Select();
        }

        /// <summary>
        /// Delete
        /// </summary>
        public void Delete()
        {
            WrappedObject.Delete();
        }

        /// <summary>
        /// Export
        /// </summary>
        public void Export(string filePath, string filterName, int scaleWidth = 0, int scaleHeight = 0)
        {
            WrappedObject.Export(filePath, filterName, scaleWidth, scaleHeight);
        }

        /// <summary>
        /// Uses Tag Name to get the shape. Limitation: We can use this method only for shapes created using AddShape method.For shapes in the template file, we cannot use this method. 
        /// Instead, we will have to loop through the shapes within the spreadsheet and get the shape based on the name. There is no other way.
        /// </summary>
        /// <param name="tagname"></param>
        /// <returns></returns>
        public ShapeWrapper GetShapeWraperByNameOrId(string tagname, string name, string id)
        {
            // Look up name in dictionary and remove it if the shape is no longer available.
            ShapeWrapper retVal = null;
            string foundShapeID = null;

            // Name is looked up before id. A hit is re-checked before it is returned.
            if (name != null && shapeDict.ContainsKey(name))
            {
                retVal = shapeDict[name];
                foundShapeID = name;
            }
            else if (id != null && shapeDict.ContainsKey(id))
            {
                retVal = shapeDict[id];
                foundShapeID = id;
            }

            if (foundShapeID != null)
            {
                bool shapeOkay = true;
                try
                {
                    int shapeId = retVal.Id; 
                }
                catch (COMException cexc)
                {
                    // This error on reading Id means the cached shape has gone, so the entry is
                    // dropped and the slide's shapes are searched again. Other COM errors leave
                    // the entry in the cache.
                    if (-2147467259 == cexc.ErrorCode)
                    {
                        shapeDict.Remove(foundShapeID);
                        shapeOkay = false;
                    }
                }

                if (shapeOkay)
                {
                    return shapeDict[foundShapeID];
                }
            }

            // Find the shape
            ShapeWrapper byTagName = null;
            ShapeWrapper byID = null;

            Microsoft.Office.Interop.PowerPoint.Shapes shapes = WrappedObject.Shapes;
            try
            {
                // PowerPoint's Shapes collection is 1-based.
                for (int shapeIndex = 1; shapeIndex <= shapes.Count; shapeIndex++)
                {
                    Microsoft.Office.Interop.PowerPoint.Shape shape = shapes[shapeIndex];
                    Microsoft.Office.Interop.PowerPoint.Tags tags = shape.Tags;
                    try
                    {
                        // A non-empty name can match either the tag value or the shape id as text.
                        // An id only matches the shape id.
                        if ((!string.IsNullOrEmpty(name) && tags[tagname] == name) ||
                            (!string.IsNullOrEmpty(name) && shape.Id.ToString() == name) ||
                            (shape.Id.ToString() == id))
                        {
                            try
                            {
                                int shapeId = shape.Id;
                            }
                            catch (COMException cexc)
                            {
                                if (-2147467259 == cexc.ErrorCode)
                                {
                                    return null;
                                }
                            }

                            // A name match wins and stops the search at once. An id match is kept,
                            // but the loop goes on in case a later shape matches by name.
                            if ((!string.IsNullOrEmpty(name) && tags[tagname] == name) ||
                                (!string.IsNullOrEmpty(name) && shape.Id.ToString() == name))
                            {
                                byTagName = ShapeWrapper.CreateWrapper(shape);
                                break;
                            }
                            else if (shape.Id.ToString() == id)
                            {
                                byID = ShapeWrapper.CreateWrapper(shape);
                            }

                            // Skips the release below, because a matched shape is now owned by its
                            // wrapper.
                            continue;
                        }
                        // Each shape that does not match is released at once to keep the COM
                        // reference count down.
                        ComWrappers::ComWrapperHelperFunctions.SafeComRelease(shape);
                    }
                    finally
                    {
                        ComWrappers::ComWrapperHelperFunctions.SafeComRelease(tags);
                    }

                }
            }
            finally
            {
                ComWrappers::ComWrapperHelperFunctions.SafeComRelease(shapes);
            }

            if (byTagName != null)
            {
                // Cached under name. Add throws if the key is already present, which happens when
                // a stale entry was not removed.
                shapeDict.Add(name, byTagName);
                retVal = byTagName;

                // An id match that is a different shape from the name match is disposed. When both
                // point to the same shape, the id match wrapper is not disposed.
                if (byID != null && byID.Id != byTagName.Id)
                {
                    byID.Dispose();
                }

            }
            else if (byID != null)
            {
                shapeDict.Add(id, byID);
                retVal = byID;
            }

            return retVal;
        }
        
        /// <summary>
        /// Adds a picture on a slide.
        /// </summary>
        /// <param name="FileName">Identifies the picture file to load.</param>
        /// <param name="LinkToFile">
        /// Optional TriState constant. It can be any 
        /// TriState constant (default = msoFalse):
        /// msoCTrue - Any changes to the image through an InsertPicture object 
        ///            will make corresponding changes to the source file.
        /// msoFalse - Any changes to the image through an InsertPicture object 
        ///            will not make any changes to the source file.
        ///            Under this option, whenever you reload the presentation, the 
        ///            image object retains the properties it had when you inserted the 
        ///            image. Any changes you make subsequent to the image loading do not 
        ///            appear when you reload.
        /// </param>
        /// <param name="SaveWithDocument">
        /// Optional TriState constant. It can be any 
        /// TriState constant (default = msoFalse):
        /// msoTrue - Saves a copy of the image in the file with the document.
        /// msoFalse - Doesn't save a copy of the image in the file with the document, but saves only a
        ///          link to the image. The document's size is reduced by not saving a copy of 
        ///          each image, and it will load faster whenever you refresh the image object 
        ///          with the latest version of the source file.
        /// </param>
        /// <param name="Left">Left coordinate, in points, for the upper-left corner of the picture.</param>
        /// <param name="Top">Top coordinate, in points, for the upper-left corner of the picture.</param>
        /// <param name="Width">
        /// Optional Single. Picture width, in 
        /// points; if -1, uses the width of the picture (default = -1)
        /// </param>
        /// <param name="Height">
        /// Optional Single. Picture height, in 
        /// points; if -1, uses the height of the picture (default = -1)
        /// </param>
        public ShapeWrapper AddPicture(string filename, float left, float top, float width, float height)
        {
            try
            {
                // Linking is turned off and a copy is saved with the document. Passing -1 for
                // width or height keeps the picture's own size.
                Microsoft.Office.Interop.PowerPoint.Shape shape = WrappedObject.Shapes.AddPicture(filename, Microsoft.Office.Core.MsoTriState.msoFalse, Microsoft.Office.Core.MsoTriState.msoTrue, left, top, width, height);
                // Top and Left are set again after insertion so that the picture sits at the
                // requested corner.
                shape.Top = top;
                shape.Left = left;
                if (TraceLogger.Instance.ShouldTrace(TraceEventType.Verbose))
                {
                    TraceLogger.Instance.Get(TraceCategory.Default).TraceEvent(TraceEventType.Verbose, 24, new ClipboardState().ToString("ShapeWrapper::AddPicture(filename, left, top, width, height) => filename: " + filename));
                }
                return ShapeWrapper.CreateWrapper(shape);
            }
            catch (System.ArgumentException argExc)
            {
                Logger.Default.Error(argExc, string.Format("{0}. Check if the file name or path '{1}' is correct.", argExc.Message, filename));
                throw;
            }
        }
        
        /// <summary>
        /// Clone a slide.
        /// </summary>
        /// <returns>the cloned slide.</returns>
        public SlideWrapper Clone()
        {
            // Bumps the runtime callable wrapper's reference count so that both wrappers can be
            // disposed on their own. The constructor is used directly, so the clone bypasses the
            // pool.
            return new SlideWrapper((Slide)ComWrappers::ComWrapperHelperFunctions.IncrementRuntimeCallableWrapperReferenceCount(WrappedObject));
        }

        /// <summary>
        /// Copy
        /// </summary>
        public void Copy()
        {
            WrappedObject.Copy();
        }

        /// <summary>
        /// TryGetTag
        /// </summary>
        public bool TryGetTag(string tagName, out string tagValue)
        {
            // Uses the cached tags wrapper, so, unlike ShapeWrapper, nothing is disposed on each
            // call.
            return GetTagsWrapper.TryGetTag(tagName, out tagValue);
        }

        /// <summary>
        /// GetTag
        /// </summary>
        /// <param name="tagName"></param>
        /// <returns></returns>
        public string GetTag(string tagName)
        {
            return GetTagsWrapper.GetTag(tagName);
        }

        /// <summary>
        /// SetTag
        /// </summary>
        /// <param name="tagName"></param>
        /// <param name="tagValue"></param>
        public void SetTag(string tagName, string tagValue)
        {
            GetTagsWrapper.SetTag(tagName, tagValue);
        }

        /// <summary>
        /// ContainsTag
        /// </summary>
        /// <param name="tagName"></param>
        /// <returns></returns>
        public bool ContainsTag(string tagName)
        {
            return GetTagsWrapper.ContainsTag(tagName);
        }

        public void DeleteTag(string tagName)
        {
            GetTagsWrapper.DeleteTag(tagName);
        }

        /// <summary>
        /// Moves the slide to the specified position.
        /// </summary>
        public void MoveTo(int position)
        {
            // The position is 1-based, as PowerPoint's slide order is.
            WrappedObject.MoveTo(position);
        }
        #endregion
    }
}
