/*
 * Connects PowerPoint quick keys to the shared PowerPointCommandRouter.Instance. It supplies
 * bindings keyed by command id from the PowerPointQuickKeyManager singleton, the settings switch
 * that enables them, and the main window class name.
 */
using FENDALIO.Settings;
using MITEZA.Settings.QuickKeySettings;
using MITEZA.CommandRouter;
using System.Collections.Generic;

namespace FENDALIO.PowerPoint
{
    public class PowerPointQuickKeyRouter : AbstractQuickKeyRouter
    {
        /// <summary>
        /// Every instance wraps whatever router the static Instance field holds when that instance
        /// is constructed.
        /// </summary>
        public PowerPointQuickKeyRouter()
            : base(PowerPointCommandRouter.Instance)
        {
        }

        protected override IDictionary<int, QuickKeyBinding> KeyBindings
        {
            get { return PowerPointQuickKeyManager.Instance.KeyBindingsByCommandId; }
        }

        protected override bool EnableFENDALIOQuickKeys
        {
            get
            {
                return CoreSettings.Instance.EnableFENDALIOQuickKeysForPPT;
            }
        }

        protected override string MainWindowClass
        {
            get
            {
                return "PPTFrameClass";
            }
        }
    }
}
