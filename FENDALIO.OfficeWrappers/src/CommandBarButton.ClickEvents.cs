using Microsoft.Office.Core;

namespace FENDALIO.OfficeWrappers
{
    public partial class CommandBarButton
    {
        private CommandBarButton(Microsoft.Office.Core.CommandBarButton wrappedObject) : base(wrappedObject)
        {
        }

        /// <summary>
        /// Runs for a new and for a pooled wrapper alike: hooks Office's Click to this wrapper.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
            // Null when the wrapped object exposes no click events. Nothing is hooked then, and
            // Dispose skips the unhook as well.
            _CommandBarButtonEvents_Event events = this.WrappedObject as _CommandBarButtonEvents_Event;
            if (events != null)
            {
                events.Click += CoreCommandBarButton_Click;
            }
        }

        public override void Dispose()
        {
            // The handler is removed before base.Dispose runs, so Office no longer calls into this
            // wrapper once it is disposed.
            _CommandBarButtonEvents_Event events = this.WrappedObject as _CommandBarButtonEvents_Event;
            if (events != null)
            {
                events.Click -= CoreCommandBarButton_Click;
            }

            base.Dispose();
        }
    }
}
