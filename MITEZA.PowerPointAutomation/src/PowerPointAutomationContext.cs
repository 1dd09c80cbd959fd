/*
 * Carries one PowerPoint application wrapper through an automation run, with caller-supplied
 * parameters and return data, and gives access to a bridge built over that application; disposing
 * releases the bridge.
 */
using FENDALIO.PowerPointWrappers;
using System;

namespace MITEZA.PowerPointAutomation
{
    public class PowerPointAutomationContext : IDisposable
    {
        public ApplicationWrapper PowerPointApplication { get; private set; }

        private Empower.EmpowerBridge _bridge = null;
        public Empower.EmpowerBridge Bridge
        {
            get
            {
                // Built on first read from the application wrapper when none was supplied or after
                // Dispose cleared it.
                if (_bridge == null) { _bridge = new Empower.EmpowerBridge(PowerPointApplication); }
                return _bridge;
            }
            private set
            {
                _bridge = value;
            }
        }

        public Object ContextParameters { get; set; }

        public Object ReturnData { get; set; }

        public PowerPointAutomationContext(ApplicationWrapper powerPointApplication,
                                           Empower.EmpowerBridge bridge = null)
        {
            if (powerPointApplication == null)
            {
                throw new ArgumentNullException("powerPointApplication cannot be null");
            }
            PowerPointApplication = powerPointApplication;
            // A null argument leaves the bridge to be created lazily by the getter.
            Bridge = bridge;
        }

        public void Dispose()
        {
            // This goes through the getter, so a bridge that was never used is created here and
            // then disposed.
            if (Bridge != null)
            {
                Bridge.Dispose();
                Bridge = null;
            }
        }
    }
}
