using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using Empower.AddIn;
using FENDALIO.Interfaces;
using FENDALIO.PowerPoint;
using FENDALIO.PowerPointLinking;
using FENDALIO.PowerPointWrappers;
using FENDALIO.Settings;
using Microsoft.Office.Core.StandIn;
using Microsoft.Practices.ServiceLocation;
using MITEZA.Empower;
using MITEZA.EmpowerApi;
using MITEZA.Localization;
using MITEZA.SharedSettings;
using Newtonsoft.Json.Linq;
using OfficeHost;
using Servers;
using Suite.Tests.Linking;
using Suite.Tests.Settings;
using WELRINIX.Clients.Office.Common;
using WELRINIX.Clients.Office.Common.Security;
using WELRINIX.Clients.Office.Common.Storage.Folder;
using Xunit;
using ExcelApplication = FENDALIO.ExcelWrappers.Application;
using AutoShapeType = FENDALIO.OfficeWrappers.OfficeWrapperEnums.AutoShapeType;
using TriState = FENDALIO.OfficeWrappers.OfficeWrapperEnums.TriState;
using Tracking = FENDALIO.UsageTracking.UsageTracking;

namespace Suite.Tests.PowerPoint
{
    // The PowerPoint tools' commands as a ribbon button, a QuickKey or the UI add-in sends them: through the
    // PowerPoint command router (FENDALIO.PowerPoint), signed in, on the PowerPoint stand-in. The router is process-wide and
    // serves the one PowerPoint it was initialized with.
    [Collection("Settings")]
    public class CommandRouterTests
    {
        /// <summary>
        /// There is one PowerPoint for the whole class, because the router is process-wide and
        /// serves only the PowerPoint it was first initialized with.
        /// </summary>
        private static readonly Microsoft.Office.Interop.PowerPoint.Application PowerPoint = new Microsoft.Office.Interop.PowerPoint.Application();

        // The UI add-in as PowerPoint's add-in list holds it: it shows what the tools ask it to (here: records it).
        private class UiAddIn : IGObleViaPowerPoint
        {
            public readonly List<string> Actions = new List<string>();
            public readonly Dictionary<string, string> Settings = new Dictionary<string, string>();

            public void InvokeAsyncAction(string action, string closeIpcEventName) { Actions.Add(action); }
            public object GetSetting(string key) { string value; return Settings.TryGetValue(key, out value) ? value : null; }
            public void InvokeAction(string action, string parametersJson) { Actions.Add(action); }
            public void SetSessionStoreItemValue(string storageFolderName, string storageItemId, string value) { }
            public bool IsUiWindowOpen(string uiAction, bool includeHibernatedWindow) { return false; }
            public void CloseUiWindow(string uiAction) { }
            public void InvokeViewAction(string uiAction, string actionName, string actionParametersJson) { }
            public object OfficeApiSettings() { return null; }
            public void UpdateHostVisibility(string actionaName, bool visibility, string metaData) { Actions.Add(actionaName); }
        }

        private static readonly UiAddIn Ui = new UiAddIn();

        private static readonly EmpowerAddIn Library = new EmpowerAddIn();

        // PowerPoint with the UI add-in and the slide library add-in loaded, started as the PowerPoint API starts
        // its router, its event router and the library.
        private static readonly Lazy<ApplicationWrapper> App = new Lazy<ApplicationWrapper>(() =>
        {
            SettingsHost.Start();
            var addIns = (COMAddInsStandIn)PowerPoint.COMAddIns;
            var ui = addIns.Add("WELRINIX.Clients.Office.PowerPoint.PowerPointAddIn", null, null);
            ui.Object = Ui;
            ui.Connect = true;
            Array custom = new object[0];
            var library = addIns.Add(EmpowerAddIn.ProgId, EmpowerAddIn.Guid, null);
            library.Connect = true;
            Library.OnConnection(PowerPoint, Extensibility.ext_ConnectMode.ext_cm_Startup, library, ref custom);

            var app = ApplicationWrapper.CreateWrapper(PowerPoint);
            // Adding one presentation gives ActivePresentation a value for the tests that follow.
            using (var presentations = app.Presentations)
            using (presentations.Add(EnumsWrapper.MsoTriState.msoTrue))
            {
            }
            PowerPointCommandRouter.Instance.Initialize(app);
            new PowerPointApiEventRouter(app).Initialize();
            new EmpowerAdapter(app);
            EmpowerInitializedCallback.Instance.Initialize(app);
            Library.OnStartupComplete(ref custom);
            return app;
        });

        private static PowerPointCommandRouter SignedIn(string token = null)
        {
            var app = App.Value;
            var provider = ServiceLocator.Current.GetInstance<SecurityProvider>();
            // Each call stores a fresh token unless one is given, so every test signs in again.
            provider.SecuritySessionFolder.SetStoreItemValue(CommonConstants.SecurityAccessTokenName, token ?? "token-" + Guid.NewGuid().ToString("N"));
            CoreSettings.Instance.SecurityProvider = provider;
            return PowerPointCommandRouter.Instance;
        }

        private static void OnNewSlide(Action<ShapesWrapper> use)
        {
            using (var presentation = App.Value.ActivePresentation)
            using (var slide = presentation.AddBlankSlide())
            using (var shapes = slide.Shapes)
            {
                // The slide is selected so the commands act on it.
                slide.Select();
                use(shapes);
            }
        }

        private static ShapeWrapper Box(ShapesWrapper shapes, float left, float top, float width, float height)
        {
            return shapes.AddShape(AutoShapeType.msoShapeRectangle, left, top, width, height);
        }

        [Fact]
        public void CopiedSizeAndPositionArePastedOntoTheSelectedShape()
        {
            var router = SignedIn();
            OnNewSlide(shapes =>
            {
                using (var source = Box(shapes, 10, 20, 100, 50))
                using (var target = Box(shapes, 200, 200, 30, 30))
                {
                    source.Select();
                    Assert.True(router.RouteCommand("CopySizeOrPosition"));
                    target.Select();
                    Assert.True(router.RouteCommand(PowerPointCommandIds.PasteSize));

                    // The target keeps its own position of 200,200 and takes the copied size of
                    // 100 x 50.
                    Assert.Equal(new[] { 200f, 200f, 100f, 50f }, new[] { target.Left, target.Top, target.Width, target.Height });
                }
            });
        }

        [Fact]
        public void DistributeEdgeToEdgeLinesTheShapesUpFromTheLeftmostWithoutGaps()
        {
            var router = SignedIn();
            OnNewSlide(shapes =>
            {
                using (var first = Box(shapes, 10, 20, 50, 50))
                using (var third = Box(shapes, 400, 20, 40, 50))
                using (var second = Box(shapes, 200, 20, 30, 50))
                {
                    // The shapes are selected out of left-to-right order, and the result still
                    // follows position. First stays at 10 and is 50 wide, so second goes to 60;
                    // second is 30 wide, so third goes to 90.
                    first.Select();
                    third.Select(TriState.msoFalse);
                    second.Select(TriState.msoFalse);
                    Assert.True(router.RouteCommand("DistributeHorizontallyEdgeToEdge"));

                    Assert.Equal(new[] { 10f, 60f, 90f }, new[] { first.Left, second.Left, third.Left });
                }
            });
        }

        [Fact]
        public void ResizeAndDistributeGivesTheShapesOneWidthAcrossTheirSpanWithTheDefaultGap()
        {
            var router = SignedIn();
            OnNewSlide(shapes =>
            {
                using (var first = Box(shapes, 10, 20, 50, 50))
                using (var third = Box(shapes, 400, 20, 40, 50))
                using (var second = Box(shapes, 200, 20, 30, 50))
                {
                    first.Select();
                    third.Select(TriState.msoFalse);
                    second.Select(TriState.msoFalse);
                    Assert.True(router.RouteCommand(133));

                    // span 10..440, two gaps of 10: three widths of 410 / 3
                    float width = 410f / 3;
                    // Each shape starts where the last ended, plus a gap of 10: second at 10 +
                    // width + 10, third at 10 + 2 x width + 20.
                    Assert.Equal(new[] { 10f, width, 20f + width, width, 30f + 2 * width, width },
                        new[] { first.Left, first.Width, second.Left, second.Width, third.Left, third.Width }, new FloatPrecision());
                }
            });
        }

        /// <summary>
        /// Widths are thirds, so floats are compared within 0.01. The constant hash sends every
        /// pair through Equals.
        /// </summary>
        private class FloatPrecision : IEqualityComparer<float>
        {
            public bool Equals(float x, float y) { return Math.Abs(x - y) < 0.01f; }
            public int GetHashCode(float obj) { return 0; }
        }

        [Fact]
        public void EachPressOfTheHorizontalDistributionCycleRunsItsNextStep()
        {
            var router = SignedIn();
            OnNewSlide(shapes =>
            {
                using (var first = Box(shapes, 10, 20, 50, 50))
                using (var third = Box(shapes, 400, 20, 40, 50))
                using (var second = Box(shapes, 200, 20, 30, 50))
                {
                    first.Select();
                    third.Select(TriState.msoFalse);
                    second.Select(TriState.msoFalse);

                    // standard distribute: the outer shapes stay, the gaps become equal
                    Assert.True(router.RouteCommand(97));
                    // First ends at 60 and third starts at 400, which leaves 400 - 60 - 30 = 310
                    // of space. Split into two gaps of 155, second starts at 215.
                    Assert.Equal(new[] { 10f, 215f, 400f }, new[] { first.Left, second.Left, third.Left });

                    // edge to edge
                    Assert.True(router.RouteCommand("HorizontalDistributionCycle"));
                    Assert.Equal(new[] { 10f, 60f, 90f }, new[] { first.Left, second.Left, third.Left });
                }
            });
        }

        [Fact]
        public void NativeAlignmentAndOrderRunPowerPointsOwnCommands()
        {
            var router = SignedIn();
            OnNewSlide(shapes =>
            {
                using (var box = Box(shapes, 10, 20, 100, 50))
                {
                    box.Select();
                    var executed = ((CommandBarsStandIn)PowerPoint.CommandBars).ExecutedMso;
                    // ExecutedMso accumulates across tests, so only the entries after this count
                    // are checked.
                    int before = executed.Count;

                    Assert.True(router.RouteCommand("NativeAlignShapeLeft"));
                    Assert.True(router.RouteCommand("NativePowerPointBringObjectToFront"));

                    Assert.Equal(new[] { PowerPointidMso.NativePowerPointObjectsAlignLeftSmart, PowerPointidMso.NativePowerPointBringObjectToFront }, executed.Skip(before));
                }
            });
        }

        [Fact]
        public void ALibraryCommandOpensItsViewInTheSlideLibraryAddIn()
        {
            var router = SignedIn();
            OnNewSlide(shapes =>
            {
                // The library add-in is shared by all tests, so windows opened earlier are cleared
                // first.
                Library.Interop.OpenedWindows.Clear();

                Assert.True(router.RouteCommand("EmpowerSlides"));
                Assert.True(router.RouteCommand(PowerPointCommandIds.EmpowerAgenda));

                Assert.Equal(new[] { "Library:Slides", "Agenda" }, Library.Interop.OpenedWindows);
            });
        }

        [Fact]
        public void TheLibrarysCommandCategoryNamesItsEditionOnceAfterTheLibraryInitializesAgain()
        {
            SignedIn();
            Library.Interop.CompleteInitialization();

            Assert.Equal("CONTENT_LIBRARY_ENTERPRISE", CommandCategory.CONTENT_LIBRARY);
        }

        [Fact]
        public void TheLibrarysFontColourWithAWholeShapeSelectedColoursItsText()
        {
            SignedIn();
            OnNewSlide(shapes =>
            {
                using (var box = Box(shapes, 10, 20, 100, 50))
                {
                    using (var frame = box.TextFrame)
                    using (var text = frame.TextRange)
                    {
                        text.Text = "Sales";
                    }
                    box.Select();

                    new EmpowerAdapter(App.Value).EmpowerSetFontColor(0x0000FF, true);

                    using (var frame = box.TextFrame)
                    using (var text = frame.TextRange)
                    using (var font = text.Font)
                    using (var color = font.Color)
                    {
                        Assert.Equal(0x0000FF, color.RGB);
                    }
                }
            });
        }

        // A 2 x 4 range linked into an ordinary 4 x 5 table from the cell that holds the cursor, (4,3): the block
        // passes the table's bottom and right edges, so it grows there; the other cells keep their text.
        [Fact]
        public void ARangePastedAsTableWithACellsTextSelectedFillsTheTableFromThatCellAndUpdates()
        {
            var router = SignedIn();
            PowerPointLinkingTests.WithExcelToolsInstalled(() =>
            {
                ExcelApplication excel;
                LinkingJobsTests.CopyFromExcel("A1:D2", out excel);
                using (excel)
                using (new PowerPointLinkingTests.ProgramTrace())
                {
                    // the link manager started on this PowerPoint, as the PowerPoint API starts it
                    ApiPptLinksManager.Instance.Initialize(App.Value);
                    OnNewSlide(shapes =>
                    {
                        using (var table = shapes.AddTable(4, 5, 10, 10, 500, 200))
                        using (var shape = table.ParentShape)
                        {
                            for (int row = 1; row <= 4; row++)
                            {
                                for (int column = 1; column <= 5; column++)
                                {
                                    using (var cell = table.Cell(row, column))
                                    using (var cellShape = cell.Shape)
                                    using (var frame = cellShape.TextFrame)
                                    using (var text = frame.TextRange)
                                    {
                                        text.Text = row + "" + column;
                                        if (row == 4 && column == 3)
                                        {
                                            text.Select();
                                        }
                                    }
                                }
                            }

                            Assert.True(router.RouteCommand("PasteRangeAsTable"));

                            // Rows keep a trailing ";". Row 4 keeps 41 and 42, and the range fills
                            // columns 3 to 6. Added column 6 is empty in rows 1 to 3, and new row
                            // 5 has empty cells in columns 1 and 2.
                            Assert.Equal("11;12;13;14;15;;21;22;23;24;25;;31;32;33;34;35;;41;42;Revenue;120;130;140;;;Cost;80;85;90;", PowerPointLinkingTests.TableText(shape));
                            // Only the cell that showed 120 changes. The table keeps its grown
                            // shape and the other cells' text.
                            PowerPointLinkingTests.ChangeSource(excel, 150);
                            Assert.True(router.RouteCommand("UpdateSelection"));
                            Assert.Equal("11;12;13;14;15;;21;22;23;24;25;;31;32;33;34;35;;41;42;Revenue;150;130;140;;;Cost;80;85;90;", PowerPointLinkingTests.TableText(shape));
                        }
                    });
                }
            });
        }

        // No one sits at this desktop: as the example host does, a modal box is told and answered, here with its
        // default button (the one Enter presses) or with the one Esc presses (a Yes/No box's No).
        private static List<string> AnswerBoxes(bool no, Action act)
        {
            var told = new List<string>();
            // A Windows Forms timer ticks on this thread's message loop, so it fires while a modal
            // box pumps messages during act.
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (sender, e) =>
                {
                    // The list is copied first because clicking a button closes its box and
                    // changes OpenForms.
                    foreach (Form box in System.Windows.Forms.Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
                    {
                        // Mono's message box keeps its text in a field of its own
                        told.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                        (no ? box.CancelButton : box.AcceptButton).PerformClick();
                    }
                };
                timer.Start();
                // The timer lives only while act runs and is disposed after it returns.
                act();
            }
            return told;
        }

        // The text of each slide's notes page, slide by slide.
        private static string[] Notes(params SlideWrapper[] slides)
        {
            return slides.Select(slide => string.Concat(slide.GetUnsafeSlide().NotesPage.Shapes.Placeholders.Cast<Microsoft.Office.Interop.PowerPoint.Shape>()
                .Select(shape => shape.TextFrame.TextRange.Text))).ToArray();
        }

        // Deleting all slides' notes asks first, in a box owned by PowerPoint's window: the window the example, doing
        // PowerPoint's part, hands the tools.
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void DeletingAllSlidesNotesAsksFirstAndDeletesThemOnlyWhenAnsweredYes(bool no)
        {
            var router = SignedIn();
            Office.OpenWindow();
            // the tools' tracing on, as Startup starts it (the action traces PowerPoint's screen updating)
            using (new PowerPointLinkingTests.ProgramTrace())
            using (var presentation = App.Value.ActivePresentation)
            using (var first = presentation.AddBlankSlide())
            using (var second = presentation.AddBlankSlide())
            {
                // The second placeholder holds the notes text; the others hold no text, since
                // Notes joins them all.
                first.GetUnsafeSlide().NotesPage.Shapes.Placeholders[2].TextFrame.TextRange.Text = "Revenue grew";
                second.GetUnsafeSlide().NotesPage.Shapes.Placeholders[2].TextFrame.TextRange.Text = "Costs fell";

                List<string> told = AnswerBoxes(no, () =>
                {
                    try
                    {
                        router.RouteCommand("DeleteAllSlidesNotes");
                    }
                    // answered No, the action is cancelled, and its handling of the cancel (021
                    // OfficeAutomationAction.HandleExceptions) holds the tools' toast, a WPF window, whose type Mono
                    // cannot load: the command stops there
                    catch (BadImageFormatException) when (no)
                    {
                    }
                });

                // Exactly one box is shown, with either answer.
                Assert.Equal(new[] { ResourceStrings.PPT_DeleteSlideNotes_ConfirmationDialogMessage }, told);
                // No keeps both slides' notes; Yes empties both.
                Assert.Equal(no ? new[] { "Revenue grew", "Costs fell" } : new[] { "", "" }, Notes(first, second));
            }
        }

        [Fact]
        public void ANameOnlyNativeCommandIsLeftToPowerPoint()
        {
            var router = SignedIn();

            // False leaves the command to PowerPoint itself. The router still answers for its own
            // commands.
            Assert.False(router.RouteCommand("NativePowerPointCopy"));
            Assert.True(router.CanExecute("SwapPositions"));
        }

        [Fact]
        public void TheSlideLibrarysSignInGetsItsTokenFromTheJwtServiceForTheSignedInUser()
        {
            // Port 0 lets the system choose a free port, and the listener is stopped so the server
            // host can bind that port.
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            using (var servers = new ServerHost(port).Start())
            {
                // signed in through the server stand-ins, which the UI add-in's settings name; the tools hand the token on
                string token = servers.SignIn.Issue("analyst"), trackingToken = Tracking.Instance.AccessToken;
                SignedIn(token);
                Tracking.Instance.AccessToken = token;
                CoreSettings.Instance.Initialize(servers.BaseUri);
                CoreSettings.Instance.ClearCachedData();
                SharedSettingsManager.Instance.Initialize(servers.BaseUri);
                // The UI add-in's setting tells the tools where to ask for the slide library's
                // token.
                Ui.Settings["EmpowerJwtAuthenticationUri"] = servers.Address(SignInService.JwtPath).ToString();
                EmpowerAuthenticationCallback.Instance.Initialize(App.Value);
                try
                {
                    EmpowerAuthenticationHelper.SendAuthenticationToken(App.Value);

                    // the library's token is one the JWT service issued for the user's e-mail, with the user's groups
                    var client = new WebClient();
                    // The library's token is sent as a bearer token, and the profile it opens
                    // shows whose token it is.
                    client.Headers["Authorization"] = "Bearer " + Library.Interop.AuthenticationToken;
                    Assert.Equal("analyst@example.com", (string)JObject.Parse(client.DownloadString(servers.Address("apisv3/userprofile-service/v2/UP?$select=email")))["email"]);
                    Assert.Equal(new[] { "Research" }, CoreSettings.Instance.ContentLibraryUserGroups);
                }
                finally
                {
                    // Tracking and settings are process-wide, so they are restored for the tests
                    // that follow.
                    Tracking.Instance.AccessToken = trackingToken;
                    CoreSettings.Instance.Initialize(null);
                    CoreSettings.Instance.ClearCachedData();
                }
            }
        }
    }
}
