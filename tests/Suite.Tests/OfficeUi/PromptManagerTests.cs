using FENDALIO.Settings;
using MITEZA.Notification;
using Suite.Tests.Settings;
using Xunit;

namespace Suite.Tests.OfficeUi
{
    public class PromptManagerTests
    {
        [Fact]
        public void NoUndoWarningOnceTurnedOffGoesAheadWithoutAsking()
        {
            // the choice the prompt stores when "do not show again" is ticked
            SettingsHost.Start();
            bool before = CoreSettings.Instance.IsUndoWarningDisabled;
            // The setting is process-wide, so the finally block puts back the earlier value for
            // other tests.
            try
            {
                CoreSettings.Instance.IsUndoWarningDisabled = true;
                // True means go ahead with no prompt shown.
                Assert.True(new PromptManager().WarnAboutNoUndo());
            }
            finally
            {
                CoreSettings.Instance.IsUndoWarningDisabled = before;
            }
        }

    }
}
