/*
 * Wraps a single Word table row, giving access to its borders, cells, shading and height and
 * letting it be selected or deleted. Child wrappers are pooled and created on each access.
 */
namespace FENDALIO.WordWrappers
{
    public class RowWrapper : FENDALIO.ComWrappers.ComWrapper<Microsoft.Office.Interop.Word.Row>
    {
        #region Methods
        private RowWrapper(Microsoft.Office.Interop.Word.Row wrappedObject)
            : base(wrappedObject) { }

        /// <summary>
        /// Re-initializes a pooled RowWrapper when one is returned, and otherwise builds a new one.
        /// </summary>
        public static RowWrapper CreateWrapper(Microsoft.Office.Interop.Word.Row wrappedObject)
        {
            var wrapper
                = FENDALIO.ComWrappers.WrapperPoolsManager.GetWrapper(typeof(RowWrapper)) as RowWrapper;
            if (wrapper != null)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new RowWrapper(wrappedObject);
            }
            return wrapper;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Each read of Borders, Cells or Shading creates a new wrapper that the caller disposes.
        /// </summary>
        public BordersWrapper Borders { get { return BordersWrapper.CreateWrapper(WrappedObject.Borders); } }

        public CellsWrapper Cells { get { return CellsWrapper.CreateWrapper(WrappedObject.Cells); } }

        public ShadingWrapper Shading { get { return ShadingWrapper.CreateWrapper(WrappedObject.Shading); } }

        public float Height { get { return WrappedObject.Height; } set { WrappedObject.Height = value; } }
        #endregion

        #region Public Methods
        public void Select()
        {
            WrappedObject.Select();
        }

        public void Delete()
        {
            WrappedObject.Delete();
        }

        /// <summary>
        /// Exposes the raw interop Row so that RowsWrapper.Add can pass it to Word as the row to
        /// insert before.
        /// </summary>
        public Microsoft.Office.Interop.Word.Row GetUnsafeRow()
        {
            return WrappedObject;
        }
        #endregion
    }
}
