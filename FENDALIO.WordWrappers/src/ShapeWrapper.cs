/*
 * Gives Word shape objects of any COM type one common wrapper. Formatting sub-objects and position
 * settings are read and written late-bound, by member name through reflection, so the same code
 * serves whatever type TShape is. Initialize walks the Parent chain of the wrapped object up to
 * its Word document and keeps a DocumentWrapper for it. That document backs the lazily built
 * ShapeTags, which keep named string tags in the document's custom properties, and it supplies the
 * window that Select uses. Dispose releases the document and tag wrappers before the base class,
 * so tag access and Select only work between Initialize and Dispose.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using FENDALIO.ComWrappers;
using FENDALIO.Logging;
using FENDALIO.Utilities;
using FENDALIO.WordWrappers.Tags;
using Word = Microsoft.Office.Interop.Word;
using MITEZA.Localization;

namespace FENDALIO.WordWrappers
{
    /// <summary>
    /// TShape is only constrained to a reference type, so members reach the COM object through
    /// InvokeMember rather than a typed interface; the abstract members are left to a subclass for
    /// each concrete shape type.
    /// </summary>
    public abstract class ShapeWrapper<TShape> : ComWrapper<TShape>, IShapeWrapper
        where TShape : class
    {
        #region Fields

        /// <summary>
        /// Holds the owning document resolved in Initialize; it is null before that and is set back
        /// to null in Dispose.
        /// </summary>
        DocumentWrapper _doc;
        /// <summary>
        /// Null until the first tag access through Tags; disposed and cleared in Dispose.
        /// </summary>
        ShapeTags _tags;

        #endregion Fields

        #region Properties

        public abstract ApplicationWrapper Application { get; }

        public abstract int PageNumber { get; }

        public DocumentWrapper Document => _doc;


        /// <summary>
        /// Alternative Text Field: property to get/set the Alternative Text value
        /// </summary>
        public abstract string AlternativeText { get; set; }

        public abstract bool InHeaderOrFooter { get; }

        public abstract bool InFootnote { get; }

        public abstract bool InEndnote { get; }

        public abstract RangeWrapper Range { get; }

        public LineFormatWrapper Line
        {
            get
            {
                try
                {
                    // Fetched by name via IDispatch and cast to Word.LineFormat; a COMException is
                    // logged and yields null, so callers must check the result. Fill,
                    // PictureFormat, WrapFormat, OLEFormat and Shadow follow the same pattern with
                    // their own Word types.
                    return LineFormatWrapper.CreateWrapper((Word.LineFormat)WrappedObject.GetType().InvokeMember("Line",
                         System.Reflection.BindingFlags.GetProperty, null, WrappedObject, null));
                }
                catch (System.Runtime.InteropServices.COMException ex)
                {
                    Logger.Default.Error(ex);
                    return null;
                }
            }
        }

        public FillFormatWrapper Fill
        {
            get
            {
                try
                {
                    return FillFormatWrapper.CreateWrapper((Word.FillFormat)WrappedObject.GetType().InvokeMember("Fill",
                         System.Reflection.BindingFlags.GetProperty, null, WrappedObject, null));
                }
                catch (System.Runtime.InteropServices.COMException ex)
                {
                    Logger.Default.Error(ex);
                    return null;
                }
            }
        }

        public PictureFormatWrapper PictureFormat
        {
            get
            {
                try
                {
                    return PictureFormatWrapper.CreateWrapper((Word.PictureFormat)WrappedObject.GetType().InvokeMember("PictureFormat",
                         System.Reflection.BindingFlags.GetProperty, null, WrappedObject, null));
                }
                catch (System.Runtime.InteropServices.COMException ex)
                {
                    Logger.Default.Error(ex);
                    return null;
                }
            }
        }

        public WrapFormatWrapper WrapFormat
        {
            get
            {
                try
                {
                    return WrapFormatWrapper.CreateWrapper((Word.WrapFormat)WrappedObject.GetType().InvokeMember("WrapFormat",
                         System.Reflection.BindingFlags.GetProperty, null, WrappedObject, null));
                }
                catch (System.Runtime.InteropServices.COMException ex)
                {
                    Logger.Default.Error(ex);
                    return null;
                }
            }
        }

        public OLEFormatWrapper OLEFormat
        {
            get
            {
                try
                {
                    return OLEFormatWrapper.CreateWrapper((Word.OLEFormat)WrappedObject.GetType().InvokeMember("OLEFormat",
                         System.Reflection.BindingFlags.GetProperty, null, WrappedObject, null));
                }
                catch (System.Runtime.InteropServices.COMException ex)
                {
                    Logger.Default.Error(ex);
                    return null;
                }
            }
        }

        public float Rotation
        {
            get
            {
                // Unlike the format properties there is no catch here, so COM errors reach the
                // caller; the boxed result is unboxed to float and so must come back as a Single.
                return (float)(WrappedObject.GetType().InvokeMember("Rotation",
                    System.Reflection.BindingFlags.GetProperty, null, WrappedObject, null));
            }
            set
            {
                WrappedObject.GetType().InvokeMember("Rotation", System.Reflection.BindingFlags.SetProperty, null, WrappedObject, new object[] { value });
            }
        }
        public WordEnums.WordRelativeHorizontalPosition RelativeHorizontalPosition
        {
            get
            {
                // The boxed value from Word is unboxed straight into the WordEnums type, so the
                // two sets of numeric values have to line up; the setter passes the WordEnums
                // value back boxed the same way, as does RelativeVerticalPosition.
                return (WordEnums.WordRelativeHorizontalPosition)(WrappedObject.GetType().InvokeMember("RelativeHorizontalPosition",
                    System.Reflection.BindingFlags.GetProperty, null, WrappedObject, null));
            }
            set
            {
                WrappedObject.GetType().InvokeMember("RelativeHorizontalPosition", System.Reflection.BindingFlags.SetProperty, null, WrappedObject, new object[] { value });
            }
        }

        public WordEnums.WordRelativeVerticalPosition RelativeVerticalPosition
        {
            get
            {
                return (WordEnums.WordRelativeVerticalPosition)(WrappedObject.GetType().InvokeMember("RelativeVerticalPosition",
                        System.Reflection.BindingFlags.GetProperty,
                    null, WrappedObject, null));
            }
            set
            {
                WrappedObject.GetType().InvokeMember("RelativeVerticalPosition", System.Reflection.BindingFlags.SetProperty, null, WrappedObject, new object[] { value });
            }
        }

        public ShadowWrapper Shadow
        {
            get
            {
                try
                {
                    return ShadowWrapper.CreateWrapper((Word.ShadowFormat)WrappedObject.GetType().InvokeMember("Shadow",
                         System.Reflection.BindingFlags.GetProperty, null, WrappedObject, null));
                }
                catch (System.Runtime.InteropServices.COMException ex)
                {
                    Logger.Default.Error(ex);
                    return null;
                }
            }
        }

        public string ObjectTagId => Tags.ObjectTagId;

        /// <summary>
        /// Creates ShapeTags once from the document's custom properties and this shape, then reuses
        /// it; _doc must be non-null, which holds only between Initialize and Dispose.
        /// </summary>
        IWordTags Tags => _tags ?? (_tags = new ShapeTags(_doc.CustomProperties, this));
        #endregion Properties

        #region Constructors

        protected ShapeWrapper(TShape wrappedObject)
            : base(wrappedObject)
        {
        }

        #endregion Constructors

        #region Protected Methods

        /// <summary>
        /// Runs the base setup first, then resolves the wrapped object's document;
        /// GetDocumentFromObject throws when no document is reached, so initialization fails in
        /// that case.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
            _doc = DocumentWrapper.CreateWrapper(GetDocumentFromObject(WrappedObject));
        }

        #endregion Protected Methods

        #region Public Methods

        /// <summary>
        /// Each field is disposed only if set and is then nulled, so a second Dispose does not
        /// dispose the same wrapper again; base.Dispose runs last.
        /// </summary>
        public override void Dispose()
        {
            if (_doc != null)
            {
                _doc.Dispose();
                _doc = null;
            }

            if (_tags != null)
            {
                _tags.Dispose();
                _tags = null;
            }

            base.Dispose();
        }



        #region Tag Handling Methods

        /// <summary>
        /// Sets a string to a given name for later retrieval via getTag(). If the name is already present it will be overwritten.
        /// </summary>
        /// <param name="tagName"></param>
        /// <param name="tagValue"></param>
        public void SetTag(string tagName, string tagValue)
        {
            Tags.SetTag(tagName, tagValue);
        }

        /// <summary>
        /// DeleteTag, GetTag, ContainsTag and TryGetTag, like SetTag, pass straight through to Tags
        /// and so create the ShapeTags on first use.
        /// </summary>
        public void DeleteTag(string tagName)
        {
            Tags.DeleteTag(tagName);
        }

        public string GetTag(string tagName)
        {
            return Tags.GetTag(tagName);
        }

        public bool ContainsTag(string tagName)
        {
            return Tags.ContainsTag(tagName);
        }

        public bool TryGetTag(string tagName, out string linkInfo)
        {
            return Tags.TryGetTag(tagName, out linkInfo);
        }
        #endregion Tag Handling Methods

        /// <summary>
        /// Switches the window to print layout, lets SetCorrectSeekView move editing to the part of
        /// the document holding the shape's range, and calls the shape's Select late-bound. When a
        /// header or footer shape leaves the view split into a special pane, that pane is closed,
        /// and the saved view type is then put back. The window, view and range wrappers are
        /// disposed on exit.
        /// </summary>
        public void Select()
        {
            using (var window = _doc.ActiveWindow)
            using (var view = window.View)
            using (var range = Range)
            {
                var oldView = view.Type;
                if (oldView != WordEnums.WordViewType.wdPrintView)
                    view.Type = WordEnums.WordViewType.wdPrintView;

                ViewWrapper.SetCorrectSeekView(range);
                WrappedObject.GetType().InvokeMember("Select", System.Reflection.BindingFlags.InvokeMethod, null, WrappedObject, null);

                if (InHeaderOrFooter && view.SplitSpecial != WordEnums.WordSpecialPane.wdPaneNone)
                {
                    using (var panes = window.Panes)
                    using (var pane = panes[1])
                    {
                        pane.Close();
                    }
                }

                // Restores the view type captured at the start; when it was already print layout,
                // this writes the same value back.
                view.Type = oldView;
            }
        }
        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Climbs from a supported Word object to its Document. Document returns itself; Selection,
        /// Pane and Range read Document directly; Shape, InlineShape, Shapes, ShapeRange,
        /// HeaderFooter and Section step to their Parent and recurse until a direct case is
        /// reached. For example, a Shape whose Parent is a Section recurses into the Section, which
        /// recurses into its own Parent. Any other type throws with the name of an interface the
        /// object supports.
        /// </summary>
        private Word.Document GetDocumentFromObject(object o)
        {
            if (o is Word.Document)
                return (Word.Document)o;
            if (o is Word.Selection)
                return ((Word.Selection)o).Document;
            if (o is Word.Pane)
                return ((Word.Pane)o).Document;
            if (o is Word.Range)
                return ((Word.Range)o).Document;
            if ((o is Word.Shape) || (o is Word.InlineShape) || (o is Word.Shapes) || (o is Word.ShapeRange) ||
                (o is Word.HeaderFooter) || o is Word.Section)
            {
                Word.Document doc = null;
                object comObject = null;

                try
                {
                    if (o is Word.Shape)
                    {
                        comObject = ((Word.Shape)o).Parent;
                        doc = GetDocumentFromObject(comObject);
                    }
                    else if (o is Word.InlineShape)
                    {
                        comObject = ((Word.InlineShape)o).Parent;
                        doc = GetDocumentFromObject(comObject);
                    }
                    else if (o is Word.Shapes)
                    {
                        comObject = ((Word.Shapes)o).Parent;
                        doc = GetDocumentFromObject(comObject);
                    }
                    else if (o is Word.ShapeRange)
                    {
                        comObject = ((Word.ShapeRange)o).Parent;
                        doc = GetDocumentFromObject(comObject);
                    }
                    else if (o is Word.HeaderFooter)
                    {
                        comObject = ((Word.HeaderFooter)o).Parent;
                        doc = GetDocumentFromObject(comObject);
                    }
                    else if (o is Word.Section)
                    {
                        comObject = ((Word.Section)o).Parent;
                        doc = GetDocumentFromObject(comObject);
                    }
                }
                finally
                {
                    // Each Parent fetched on the way is released once the recursion returns,
                    // unless it is itself the Document, because that object is the result handed
                    // back.
                    if (!(comObject is Word.Document))
                        comObject.SafeComRelease();
                }

                if (doc == null)
                    throw new Exception(ResourceStrings.Word_CantFindParentDocument);

                return doc;
            }
            else
            {
                // The interface list serves only to name the unknown object type in the error
                // message.
                Type[] shapeTypes = GetAllTypes(o, typeof(Word.Shape));
                throw new Exception(ResourceStrings.Word_CantFindDocumentObjectOfType + shapeTypes[0].Name);
            }
        }

        /// <summary>
        /// Finds the interfaces a COM object implements. It takes the object's IUnknown and walks
        /// every type in the assembly that defines Word.Shape. For each interface with a non-empty
        /// GUID it calls QueryInterface, and those returning a non-zero pointer are collected in
        /// the assembly's type order.
        /// </summary>
        private Type[] GetAllTypes(object comObject, Type assType)
        {
            IntPtr iunk = Marshal.GetIUnknownForObject(comObject);

            System.Reflection.Assembly assembly = System.Reflection.Assembly.GetAssembly(assType);
            Type[] assemblyTypes = assembly.GetTypes();
            List<Type> foundTypes = new List<Type>();
            foreach (Type type in assemblyTypes)
            {
                Guid guid = type.GUID;
                if (type.IsInterface && guid != Guid.Empty)
                {
                    IntPtr result;
                    // The HRESULT is ignored; a zero result pointer alone marks the interface as
                    // unsupported.
                    Marshal.QueryInterface(iunk, ref guid, out result);
                    if (result != IntPtr.Zero)
                        foundTypes.Add(type);
                }
            }

            return foundTypes.ToArray();
        }
        #endregion
    }
}
