using FENDALIO.ComWrappers;
using FENDALIO.OfficeWrappers;
using Microsoft.Office.Interop.Word;
using WdInformation = Microsoft.Office.Interop.Word.WdInformation;
using WordEnums = FENDALIO.WordWrappers.WordEnums;

namespace FENDALIO.WordWrappers
{
    /// <summary>
    /// Floating shape wrapper. Note, this wrapper can be used only with floating shapes placed on document.
    /// To wrap inline shapes within document <see cref="InlineShapeWrapper"/> has to be used.
    /// </summary>
    public partial class FloatingShapeWrapper : ShapeWrapper<Shape>, IShape<ChartWrapper>
    {
        #region Private states

        /// <summary>
        /// Field to store cached alternative text - we are minimizing total number of calls to the Word.
        /// </summary>
        private string _cachedAlternativeText;

        #endregion

        #region Static members

        /// <summary>
        /// Gets the new FloatingShapeWrapper instance.
        /// </summary>
        /// <param name="wrappedObject">Wrapped Object.</param>
        /// <returns>New FloatingShapeWrapper instance.</returns>
        public static FloatingShapeWrapper CreateWrapper(Shape wrappedObject)
        {
            if (WrapperPoolsManager.GetWrapper(typeof(FloatingShapeWrapper)) is FloatingShapeWrapper wrapper)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new FloatingShapeWrapper(wrappedObject);
            }

            return wrapper;
        }

        #endregion

        #region Wrapper lifecycle management functions

        /// <summary>
        /// The cache is cleared before base initialization, so a pooled wrapper never returns
        /// alternative text from a shape it wrapped earlier.
        /// </summary>
        protected override void Initialize()
        {
            _cachedAlternativeText = default(string);

            base.Initialize();
        }

        /// <inheritdoc />
        public override void Dispose()
        {
            base.Dispose();
        }

        /// <summary>
        /// Gets the unsafe word shape.
        /// </summary>
        /// <returns>The <see cref="Shape"/>.</returns>
        public Shape GetUnsafeFloatingShapeWrapper()
        {
            return WrappedObject;
        }

        /// <summary>
        /// Gets the z order position.
        /// </summary>
        public int ZOrderPosition => WrappedObject.ZOrderPosition;

        public bool HasSmartArt => WrappedObject.HasSmartArt == Microsoft.Office.Core.MsoTriState.msoTrue;

        public void ScaleHeight(float factor, FENDALIO.OfficeWrappers.OfficeWrapperEnums.TriState relativeToOriginalSize)
        {
            WrappedObject.ScaleHeight(factor, (Microsoft.Office.Core.MsoTriState)relativeToOriginalSize);
        }

        public void ScaleWidth(float factor, FENDALIO.OfficeWrappers.OfficeWrapperEnums.TriState relativeToOriginalSize)
        {
            WrappedObject.ScaleWidth(factor, (Microsoft.Office.Core.MsoTriState)relativeToOriginalSize);
        }

        #endregion

        #region Constructors

        protected FloatingShapeWrapper(Shape wrappedObject)
            : base(wrappedObject)
        {
        }

        #endregion

        /// <summary>
        /// Gets the shape ID. This ID is usually used as image keep to pair images with algebra diagrams.
        /// </summary>
        public int ID => WrappedObject.ID;

        /// <summary>
        /// Gets the page number this object is anchored at.
        /// </summary>
        public override int PageNumber => (int)WrappedObject.Anchor.get_Information(WdInformation.wdActiveEndPageNumber);

        /// <summary>
        /// This property getter contains two states: 
        ///  - if it was read from the document, it returns the value that was previously cached.
        ///  - if it was set to the document, it will return the newly set value.
        /// </summary>
        public string CachedAlternativeText
        {
            get
            {
                // Word is only asked on the first read. After that the cached value is returned
                // until a setter or a fresh read replaces it.
                return _cachedAlternativeText ?? (_cachedAlternativeText = WrappedObject.AlternativeText);
            }
        }
    }
}
