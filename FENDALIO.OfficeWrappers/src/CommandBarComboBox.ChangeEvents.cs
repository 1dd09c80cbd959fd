using Microsoft.Office.Core;

namespace FENDALIO.OfficeWrappers
{
    public partial class CommandBarComboBox
    {
        private CommandBarComboBox(Microsoft.Office.Core.CommandBarComboBox wrappedObject) : base(wrappedObject)
        {
        }

        /// <summary>
        /// Runs for a new and for a pooled wrapper alike: hooks Office's Change to this wrapper.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
            // Null when the wrapped object exposes no change events. Nothing is hooked then, and
            // Dispose skips the unhook as well.
            _CommandBarComboBoxEvents_Event events = this.WrappedObject as _CommandBarComboBoxEvents_Event;
            if (events != null)
            {
                events.Change += CoreCommandBarComboBox_Change;
            }
        }

        public override void Dispose()
        {
            // The handler is removed before base.Dispose runs, so Office no longer calls into this
            // wrapper once it is disposed.
            _CommandBarComboBoxEvents_Event events = this.WrappedObject as _CommandBarComboBoxEvents_Event;
            if (events != null)
            {
                events.Change -= CoreCommandBarComboBox_Change;
            }

            base.Dispose();
        }
    }
}
