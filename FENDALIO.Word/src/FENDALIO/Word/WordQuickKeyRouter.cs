/*
 * Supplies Word-specific quick key settings to AbstractQuickKeyRouter, tied to the shared
 * WordCommandRouter.Instance and reading bindings keyed by command id from the Word quick key
 * manager.
 */
using System.Collections.Generic;

using FENDALIO.Settings;
using FENDALIO.OfficeWrappers;

using MITEZA.CommandRouter;

namespace FENDALIO.Word
{
    public class WordQuickKeyRouter : AbstractQuickKeyRouter
    {
        public WordQuickKeyRouter()
            : base(WordCommandRouter.Instance)
        { }

        #region Properties

        protected override IDictionary<int, FENDALIO.Settings.QuickKeyBinding> KeyBindings
        {
            get
            {
                return MITEZA.Settings.QuickKeySettings.WordQuickKeyManager.Instance.KeyBindingsByCommandId;
            }
        }

        protected override bool EnableFENDALIOQuickKeys
        {
            // Read from CoreSettings on each access, so a changed Word setting shows on the next
            // read.
            get { return CoreSettings.Instance.EnableFENDALIOQuickKeysForWord; }
        }

        protected override string MainWindowClass
        {
            get { return "OpusApp"; }
        }

        #endregion
    }
}
