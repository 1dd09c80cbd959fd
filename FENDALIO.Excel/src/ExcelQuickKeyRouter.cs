/*
 * Supplies the Excel details to the shared quick-key router: commands go to
 * ExcelCommandRouter.Instance, bindings come from ExcelQuickKeyManager keyed by command id, the
 * enable flag comes from CoreSettings, and XLMAIN is Excel's main window class. Each property
 * reads the current value on every access.
 */
using System.Collections.Generic;

using FENDALIO.Settings;

using MITEZA.CommandRouter;
using MITEZA.Settings.QuickKeySettings;

namespace FENDALIO.Excel
{
    public class ExcelQuickKeyRouter : AbstractQuickKeyRouter
    {
        public ExcelQuickKeyRouter()
            : base(ExcelCommandRouter.Instance)
        {
        }

        protected override IDictionary<int, QuickKeyBinding> KeyBindings =>
            MITEZA.Settings.QuickKeySettings.ExcelQuickKeyManager.Instance.KeyBindingsByCommandId;

        protected override bool EnableFENDALIOQuickKeys => CoreSettings.Instance.EnableFENDALIOQuickKeys;

        protected override string MainWindowClass => "XLMAIN";
    }
}
