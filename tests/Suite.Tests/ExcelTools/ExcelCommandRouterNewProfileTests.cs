using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using FENDALIO.Excel;
using FENDALIO.Interfaces;
using FENDALIO.Settings;
using MITEZA.Localization;
using Microsoft.Practices.ServiceLocation;
using WELRINIX.Clients.Office.Common.Storage.Folder;
using Xunit;

namespace Suite.Tests.ExcelTools
{
    // A new user's profile: the stored settings hold only what the defaults give, so the no-undo
    // warning is not disabled and a tool action asks first.
    public partial class ExcelCommandRouterTests
    {
        // No one sits at this desktop: as the example host does, a modal box is told and answered
        // with its default button (here after ticking its check box, if asked to).
        private static List<string> AnswerBoxes(bool tick, Action act)
        {
            // A Forms timer ticks only while a message loop runs. A modal box runs its own loop,
            // so boxes are answered while act is blocked inside them.
            var told = new List<string>();
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (sender, e) =>
                {
                    // The open forms are copied first, because clicking a box closes it and
                    // changes OpenForms during the loop.
                    foreach (Form box in System.Windows.Forms.Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
                    {
                        // All of a box's label texts are joined, so the assertions compare the
                        // whole message.
                        told.Add(string.Join(" ", box.Controls.OfType<Label>().Select(l => l.Text)));
                        box.Controls.OfType<CheckBox>().ToList().ForEach(c => c.Checked = tick);
                        ((IButtonControl)box.ActiveControl).PerformClick();
                    }
                };
                timer.Start();
                act();
            }
            return told;
        }

        private static void OnANewProfile(Action<Host> act)
        {
            // The shared host is built on first use and reused by every test in the class.
            Host host = Office.Value;
            SignIn("token-" + Guid.NewGuid().ToString("N"));
            // With the stored cycle settings gone, the zoom cycle runs on its default steps.
            ServiceLocator.Current.GetInstance<StorageFolder>("settings\\office").RemoveStoreItemValue("excelQuickKeyCycleSettings");
            // The host's setting is restored in finally, so later tests in the class never see
            // this prompt.
            CoreSettings.Instance.IsUndoWarningDisabled = false;
            try
            {
                act(host);
            }
            finally
            {
                CoreSettings.Instance.IsUndoWarningDisabled = true;
            }
        }

        [Fact]
        public void OnANewProfileAToolActionAsksBeforeItCannotBeUndoneAndRunsWhenAnswered()
        {
            OnANewProfile(host =>
            {
                double zoom = Zoom(host);

                List<string> told = AnswerBoxes(false, () => ExcelCommandRouter.Instance.RouteCommand(ExcelCommandIds.IncreaseZoom));

                // Exactly one box appears, and it is the no-undo warning; the zoom still runs
                // after the answer.
                Assert.Equal(new[] { ResourceStrings.PromptManager_LoseAbilityToUndo }, told);
                Assert.True(Zoom(host) > zoom);
            });
        }

        [Fact]
        public void DoNotShowAgainOnTheNoUndoWarningStoresItsChoice()
        {
            OnANewProfile(host =>
            {
                double zoom = Zoom(host);

                // Ticking the box is the "do not show again" choice.
                AnswerBoxes(true, () => ExcelCommandRouter.Instance.RouteCommand(ExcelCommandIds.IncreaseZoom));

                Assert.True(Zoom(host) > zoom);
                // The choice is read back from storage under "undoWarningDisabled".
                Assert.True(StorageFolderWrapper.GetStorageItemOrDefault<bool>("undoWarningDisabled"));
            });
        }

        [Fact]
        public void OnANewProfileTheZoomCycleWalksItsStepsAndWraps()
        {
            OnANewProfile(host =>
            {
                var zooms = new List<double>();

                AnswerBoxes(false, () =>
                {
                    // Four presses walk the three steps and then wrap to the first: 85, 100, 125,
                    // 85.
                    for (int press = 0; press < 4; press++)
                    {
                        ExcelCommandRouter.Instance.RouteCommand(ExcelCommandIds.ZoomCycle);
                        zooms.Add(Zoom(host));
                    }
                });

                Assert.Equal(new double[] { 85, 100, 125, 85 }, zooms);
            });
        }
    }
}
