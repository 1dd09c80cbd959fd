/*
 * Wraps a single Word window pane, exposing its view and a way to close it. Instances are pooled
 * and obtained through CreateWrapper.
 */
namespace FENDALIO.WordWrappers
{
    public class PaneWrapper : FENDALIO.ComWrappers.ComWrapper<Microsoft.Office.Interop.Word.Pane>
    {
        #region Methods
        /// <summary>
        /// Re-initializes a pooled PaneWrapper when available, or constructs a new one.
        /// </summary>
        public static PaneWrapper CreateWrapper(Microsoft.Office.Interop.Word.Pane wrappedObject)
        {
            var wrapper
                = FENDALIO.ComWrappers.WrapperPoolsManager.GetWrapper(typeof(PaneWrapper)) as PaneWrapper;
            if (wrapper != null)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new PaneWrapper(wrappedObject);
            }
            return wrapper;
        }

        private PaneWrapper(Microsoft.Office.Interop.Word.Pane wrappedObject)
            : base(wrappedObject) { }
        #endregion

        #region Properties
        /// <summary>
        /// Each read builds a new ViewWrapper, and the caller owns and disposes it.
        /// </summary>
        public ViewWrapper View { get { return ViewWrapper.CreateWrapper(WrappedObject.View); } }
        #endregion

        #region Public Methods
        /// <summary>
        /// Closes the pane in Word. RangeWrapper.Select uses this to shut a special header/footer
        /// pane.
        /// </summary>
        public void Close()
        {
            WrappedObject.Close();
        }
        #endregion
    }
}
