/*
 * Wraps an Office custom task pane and forwards its visibility changes. CreateWrapper reuses a
 * pooled wrapper when one is available and otherwise constructs one. Initialize subscribes to the
 * pane's VisibleStateChange, and Dispose removes that subscription before base cleanup. The
 * properties and Delete cast the wrapped pane to _CustomTaskPane and pass values through,
 * converting dock enums by numeric cast.
 */
using Microsoft.Office.Core;
using FENDALIO.ComWrappers;

namespace FENDALIO.OfficeWrappers
{
    /// <summary>
    /// 'Here is a wrapper with a simple set of functions
    /// </summary>
    /// 
    #region CustomTaskPane
    public class CustomTaskPane : ComWrapper<Microsoft.Office.Core.CustomTaskPane>
    {
        public event _CustomTaskPaneEvents_VisibleStateChangeEventHandler VisibleStateChange;

        /// <summary>
        /// Reuses a pooled CustomTaskPane wrapper when available, rebinding it to the given pane,
        /// else constructs a new one.
        /// </summary>
        public static CustomTaskPane CreateWrapper(Microsoft.Office.Core.CustomTaskPane wrappedObject)
        {
            CustomTaskPane newInstance = WrapperPoolsManager.GetWrapper(typeof(CustomTaskPane)) as CustomTaskPane;
            if (newInstance != null)
            {
                // A reused wrapper gets its per-pane setup here, so event hookups belong in
                // Initialize rather than the constructor.
                newInstance.Initialize(wrappedObject);
            }
            else
            {
                newInstance = new CustomTaskPane(wrappedObject);
            }

            return newInstance;
        }

        private CustomTaskPane(Microsoft.Office.Core.CustomTaskPane wrappedObject) : base(wrappedObject)
        {
        }

        protected override void Initialize()
        {
            base.Initialize();
            // Removed again in Dispose, so a disposed wrapper stops forwarding this pane's events.
            this.WrappedObject.VisibleStateChange += wrappedObject_VisibleStateChange;
        }

        public override void Dispose()
        {
            if (this.WrappedObject != null)
            {
                // Runs before base.Dispose while WrappedObject is still readable; the null check
                // skips a wrapper with no pane.
                this.WrappedObject.VisibleStateChange -= wrappedObject_VisibleStateChange;
            }

            base.Dispose();
        }

        /// <summary>
        /// Forwards the pane's visibility change to subscribers, passing the raw Office pane rather
        /// than this wrapper.
        /// </summary>
        private void wrappedObject_VisibleStateChange(Microsoft.Office.Core.CustomTaskPane CustomTaskPaneInst)
        {
            // The event is null when nobody has subscribed, so raising it unchecked would throw.
            if (VisibleStateChange != null)
            {
                this.VisibleStateChange(CustomTaskPaneInst);
            }
        }

        /// <summary>
        /// Both return untyped objects straight from the Office pane.
        /// </summary>
        public object ContentControl { get { return (this.WrappedObject as _CustomTaskPane).ContentControl; } }
        public object Window { get { return (this.WrappedObject as _CustomTaskPane).Window; } }

        public OfficeWrapperEnums.CTPDockPosition DockPosition 
        {
            // These are plain numeric casts, so each wrapper enum value must equal its Mso
            // counterpart; DockPositionRestrict below relies on the same rule.
            get { return (OfficeWrapperEnums.CTPDockPosition)(this.WrappedObject as _CustomTaskPane).DockPosition; }
            set { (this.WrappedObject as _CustomTaskPane).DockPosition = (MsoCTPDockPosition)value; } 
        }

        public OfficeWrapperEnums.CTPDocPositionRestrict DockPositionRestrict 
        { 
            get { return (OfficeWrapperEnums.CTPDocPositionRestrict)(this.WrappedObject as _CustomTaskPane).DockPositionRestrict; }
            set { (this.WrappedObject as _CustomTaskPane).DockPositionRestrict = (MsoCTPDockPositionRestrict)value; } 
        }

        public bool Visible 
        { 
            get { return (this.WrappedObject as _CustomTaskPane).Visible; }
            set { (this.WrappedObject as _CustomTaskPane).Visible = value; } 
        }

        /// <summary>
        /// Width and Height pass integer sizes straight through to the Office pane.
        /// </summary>
        public int Width
        {
            get { return (this.WrappedObject as _CustomTaskPane).Width; }
            set { (this.WrappedObject as _CustomTaskPane).Width = value; }
        }

        public int Height
        {
            get { return (this.WrappedObject as _CustomTaskPane).Height; }
            set { (this.WrappedObject as _CustomTaskPane).Height = value; }
        }


        /// <summary>
        /// Deletes the Office pane itself; the call does not dispose this wrapper.
        /// </summary>
        public void Delete()
        {
            (this.WrappedObject as _CustomTaskPane).Delete();
        }
    }
    #endregion
}
