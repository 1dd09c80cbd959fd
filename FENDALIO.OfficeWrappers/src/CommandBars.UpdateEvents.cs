using Microsoft.Office.Core;

namespace FENDALIO.OfficeWrappers
{
    public partial class CommandBars
    {
        /// <summary>
        /// Hooks Office's OnUpdate to this wrapper. Detaching first keeps one subscription when both
        /// Initialize and the constructor subscribe.
        /// </summary>
        private void Subscribe()
        {
            _CommandBarsEvents_Event events = this.WrappedObject as _CommandBarsEvents_Event;
            if (events != null)
            {
                events.OnUpdate -= OnUpdate;
                events.OnUpdate += OnUpdate;
            }
        }

        private void UnSubscribe()
        {
            _CommandBarsEvents_Event events = this.WrappedObject as _CommandBarsEvents_Event;
            if (events != null)
            {
                events.OnUpdate -= OnUpdate;
            }
        }
    }
}
