// Does Office's part for the add-ins, over the Office stand-ins in stubs/: starts one application,
// loads the COM add-ins registered for it as Office loads them (creates the registered class,
// OnConnection with the application, OnStartupComplete, GetCustomUI, the ribbon's onLoad and its
// get* callbacks) and turns typed lines into what a user does there, telling what changed.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Threading;
using System.Xml.Linq;
using Extensibility;
using FENDALIO.Interfaces;
using FENDALIO.WindowsHelper;
using Microsoft.Office.Core;
using Microsoft.Office.Core.StandIn;
using Newtonsoft.Json.Linq;
using WELRINIX.Clients.Office.Common;
using WELRINIX.Clients.Office.Common.Interop;
using WELRINIX.Clients.Office.Common.Models;
using WELRINIX.Clients.Office.Common.Models.Metadata;
using WELRINIX.Clients.Office.Common.Storage.Folder;
using Excel = Microsoft.Office.Interop.Excel;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;
using Word = Microsoft.Office.Interop.Word;

namespace OfficeHost
{
    public class Office
    {
        /// <summary>
        /// The add-ins registered with each host (Office's Addins keys): the ProgId Office loads and
        /// the class registered for it ("/A": an automation add-in of Excel's OPEN keys, whose
        /// worksheet functions formulas call). A class not installed beside the example is left out.
        /// </summary>
        private static readonly string[][] Registered =
        {
            new[] { "Excel", "WELRINIX.Clients.Office.Excel.ExcelAddIn", "WELRINIX.Clients.Office.Excel.Interop.ExcelActivator, WELRINIX.Clients.Office.Excel" },
            new[] { "Excel", "MITEZA.ExcelShell", "MITEZA.ExcelShell.ThisAddIn, MITEZA.ExcelShell" },
            new[] { "Excel", "WELRINIX.Clients.Office.Excel.Functions", "WELRINIX.Clients.Office.Excel.Functions.Functions, WELRINIX.Clients.Office.Excel.Functions", "/A" },
            new[] { "PowerPoint", "WELRINIX.Clients.Office.PowerPoint.PowerPointAddIn", "WELRINIX.Clients.Office.PowerPoint.Interop.PowerPointActivator, WELRINIX.Clients.Office.PowerPoint" },
            new[] { "PowerPoint", "Empower.AddIn", "Empower.AddIn.EmpowerAddIn, Empower.AddIn" },
            new[] { "PowerPoint", "MITEZA.PowerPointShell", "MITEZA.PowerPointShell.ThisAddIn, MITEZA.PowerPointShell" },
            new[] { "Word", "WELRINIX.Clients.Office.Word.WordAddIn", "WELRINIX.Clients.Office.Word.Interop.WordActivator, WELRINIX.Clients.Office.Word" },
            new[] { "Word", "MITEZA.WordShell", "MITEZA.WordShell.ThisAddIn, MITEZA.WordShell" },
        };

        private static readonly XNamespace CustomUi = "http://schemas.microsoft.com/office/2009/07/customui";

        private readonly TextWriter output;
        private readonly List<LoadedAddIn> addIns = new List<LoadedAddIn>();
        private readonly RibbonUIStandIn ribbonUi = new RibbonUIStandIn();
        private Dictionary<string, string> lastState;
        private readonly System.Windows.Forms.Timer dialogs = new System.Windows.Forms.Timer { Interval = 200 };
        private static System.Windows.Forms.Form window;

        public Office(string host, TextWriter output)
        {
            this.Host = host;
            this.output = output;
        }

        public string Host { get; private set; }

        /// <summary>The application stand-in (Excel, PowerPoint or Word).</summary>
        public dynamic Application { get; private set; }

        public COMAddInsStandIn COMAddIns { get { return (COMAddInsStandIn)this.Application.COMAddIns; } }

        /// <summary>Starts the application and loads its add-ins; prints each add-in's ribbon.</summary>
        public void Start()
        {
            switch (this.Host)
            {
                case "Excel": this.Application = new Excel.ApplicationClass(); break;
                case "PowerPoint": this.Application = new PowerPoint.ApplicationClass(); break;
                case "Word": this.Application = new Word.ApplicationClass(); break;
                default: throw new ArgumentException("No host " + this.Host + " (Excel, PowerPoint or Word)");
            }

            this.output.WriteLine("{0} started", this.Host);
            this.RecordRuntimes();
            OpenWindow();

            // No one sits at this desktop: a dialog an add-in shows is told and answered with its default button.
            this.dialogs.Tick += (sender, e) => this.AnswerDialogs();
            this.dialogs.Start();
            foreach (string[] registration in Registered.Where(r => r[0] == this.Host))
            {
                Type type = Type.GetType(registration[2], false);
                if (type == null)
                {
                    this.output.WriteLine("{0}: not installed", registration[1]);
                    continue;
                }

                this.addIns.Add(new LoadedAddIn { ComAddIn = this.COMAddIns.Add(registration[1], type.GUID.ToString("B").ToUpperInvariant(), registration[1]), Type = type, Automation = registration.Length > 3 });
            }

            foreach (LoadedAddIn addIn in this.addIns.ToList())
            {
                this.Connect(addIn);
            }

            // Office asks the connected add-ins for their ribbons when it draws its window, once its
            // startup add-ins are loaded.
            foreach (LoadedAddIn addIn in this.addIns)
            {
                this.ReadRibbon(addIn);
            }

            // The host has completed its startup once all its add-ins are connected.
            Array custom = new object[0];
            foreach (LoadedAddIn addIn in this.addIns)
            {
                try
                {
                    addIn.Object.OnStartupComplete(ref custom);
                }
                catch (Exception e)
                {
                    this.output.WriteLine("{0}: stopped at startup complete: {1}", addIn.ComAddIn.ProgId, Inner(e).Message);
                }
            }

            // The blank document Office opens once its add-ins are loaded.
            switch (this.Host)
            {
                case "Excel": this.Application.Workbooks.Add(); break;
                case "PowerPoint": this.Application.Presentations.Add(); break;
                case "Word": this.Application.Documents.Add(); break;
            }

            foreach (LoadedAddIn addIn in this.addIns.Where(a => a.Ribbon != null))
            {
                this.PrintRibbon(addIn);
            }

            if (this.Host == "Excel")
            {
                this.PrintMenus();
            }

            this.lastState = this.ReadState();
        }

        /// <summary>
        /// Office's main window (hidden: no one sits at this desktop), made on the calling thread, Office's main
        /// thread, once a process as Office has one. The add-ins own their boxes by Office's window (001
        /// OfficeApplicationWindow), which under Mono they find neither as the process's main window nor by its
        /// class, so Office hands them this one through the hook they offer for reporting it.
        /// </summary>
        public static void OpenWindow()
        {
            if (window == null)
            {
                window = new System.Windows.Forms.Form { Text = "Office", ShowInTaskbar = false };
                IntPtr handle = window.Handle;
                OfficeApplicationWindow.GetWindowHandleCallback = () => handle;
            }
        }

        private void Connect(LoadedAddIn addIn)
        {
            Array custom = new object[0];
            try
            {
                object created = Activator.CreateInstance(addIn.Type);
                CommonActivator activator = created as CommonActivator;
                addIn.Object = activator != null ? activator.AddIn : (IDTExtensibility2)created;
                addIn.ComAddIn.Connect = true;
                addIn.Object.OnConnection(this.Application, ext_ConnectMode.ext_cm_Startup, addIn.ComAddIn, ref custom);
                if (addIn.Automation)
                {
                    ((Excel.ApplicationClass)this.Application).AutomationAddIns.Add(created);
                }
                this.output.WriteLine("{0}: connected", addIn.ComAddIn.ProgId);
            }
            catch (Exception e)
            {
                this.output.WriteLine("{0}: stopped at start: {1}", addIn.ComAddIn.ProgId, Inner(e).Message);
                // WPF, which Mono lacks, loads on Windows: an add-in that has handed out its object
                // before its start stopped there stays loaded, as it would be there.
                if (addIn.ComAddIn.Object != null && Inner(e).Message.Contains("PresentationFramework"))
                {
                    this.output.WriteLine("{0}: stays loaded (its start stopped on WPF, which Mono lacks; it has handed out its object)", addIn.ComAddIn.ProgId);
                    return;
                }

                addIn.ComAddIn.Connect = false;
                this.addIns.Remove(addIn);
            }
        }

        private void ReadRibbon(LoadedAddIn addIn)
        {
            IRibbonExtensibility ribbon = addIn.Object as IRibbonExtensibility;
            string xml = ribbon == null ? null : ribbon.GetCustomUI(RibbonId(this.Host));
            if (string.IsNullOrEmpty(xml))
            {
                this.output.WriteLine("{0}: no ribbon of its own", addIn.ComAddIn.ProgId);
            }
            else
            {
                addIn.Ribbon = XDocument.Parse(xml);
                string onLoad = (string)addIn.Ribbon.Root.Attribute("onLoad");
                if (onLoad != null)
                {
                    Call(addIn.Object, onLoad, this.ribbonUi);
                }
            }
        }

        /// <summary>
        /// What the runtimes' setups record in the registry of the machine they are installed on (the
        /// keys the tools' prerequisite check reads): the .NET Framework 4.8 (Mono's 4.8 profile runs the
        /// example) and the VSTO runtime (its stand-in, installed beside the add-ins).
        /// </summary>
        private void RecordRuntimes()
        {
            Type vsto = Type.GetType("Microsoft.Office.Tools.CustomTaskPaneCollection, Microsoft.Office.Tools", false);
            string[][] runtimes =
            {
                new[] { @"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full", "4.8.03761", "Microsoft .NET Framework 4.8 (Mono's 4.8 profile)" },
                new[] { @"SOFTWARE\Microsoft\VSTO Runtime Setup\v4R", vsto == null ? null : vsto.Assembly.GetName().Version.ToString(), "Visual Studio Tools for Office Runtime (its stand-in)" },
            };
            foreach (string[] runtime in runtimes.Where(r => r[1] != null))
            {
                try
                {
                    using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(runtime[0]))
                    {
                        key.SetValue("Install", 1, Microsoft.Win32.RegistryValueKind.DWord);
                        key.SetValue("Version", runtime[1]);
                    }

                    this.output.WriteLine("installed: {0}, recorded as its setup does (HKLM\\{1})", runtime[2], runtime[0]);
                }
                catch (Exception e)
                {
                    this.output.WriteLine("{0} not recorded: {1}", runtime[2], e.Message);
                }
            }
        }

        /// <summary>
        /// Serves what waits for the main thread: its window messages (timers) and the calls queued on
        /// its dispatcher by other threads.
        /// </summary>
        public void Pump()
        {
            System.Windows.Forms.Application.DoEvents();
            DispatcherFrame frame = new DispatcherFrame();
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, new DispatcherOperationCallback(f => ((DispatcherFrame)f).Continue = false), frame);
            Dispatcher.PushFrame(frame);
            if (this.lastState != null)
            {
                this.PrintChanges();
            }
        }

        private void AnswerDialogs()
        {
            foreach (System.Windows.Forms.Form form in System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().Where(f => f.Modal && f.Visible).ToList())
            {
                // Mono's message box keeps its text in a field of its own
                FieldInfo message = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                this.output.WriteLine("dialog '{0}' answered: {1}", form.Text, message == null ? string.Empty : message.GetValue(form));
                // its default button: the one Enter presses, else the one that has the focus
                System.Windows.Forms.IButtonControl button = form.AcceptButton ?? form.ActiveControl as System.Windows.Forms.IButtonControl;
                if (button != null)
                {
                    button.PerformClick();
                }
                else
                {
                    form.Close();
                }
            }
        }

        private static string RibbonId(string host)
        {
            return host == "Excel" ? "Microsoft.Excel.Workbook" : host == "Word" ? "Microsoft.Word.Document" : "Microsoft.PowerPoint.Presentation";
        }

        /// <summary>The menus the add-ins put on Excel's menu bar, each command with its tag.</summary>
        private void PrintMenus()
        {
            foreach (CommandBarControl menu in ((CommandBarsStandIn)this.Application.CommandBars).ActiveMenuBar.Controls)
            {
                CommandBarPopup popup = menu as CommandBarPopup;
                if (popup != null)
                {
                    this.output.WriteLine("menu {0}: {1}", popup.Caption, string.Join(", ", popup.Controls.Cast<CommandBarControl>().Select(c => c.Tag + " '" + c.Caption + "'")));
                }
            }
        }

        /// <summary>A click on a menu command, found by its tag.</summary>
        private void Menu(string tag)
        {
            foreach (CommandBarPopup popup in ((CommandBarsStandIn)this.Application.CommandBars).ActiveMenuBar.Controls.OfType<CommandBarPopup>())
            {
                CommandBarControl command = popup.Controls.Cast<CommandBarControl>().FirstOrDefault(c => c.Tag == tag);
                if (command != null)
                {
                    this.output.WriteLine("{0} > {1}", popup.Caption, command.Caption);
                    command.Execute();
                    return;
                }
            }

            this.output.WriteLine("no menu command {0}", tag);
        }

        /// <summary>
        /// What the sign-in page does: asks the sign-in service (on the host the add-in's settings name) for a
        /// token for the user and hands it to the add-in's security session; tells whether the add-in has it.
        /// </summary>
        private void SignIn(string user)
        {
            string progId = "WELRINIX.Clients.Office." + this.Host + "." + this.Host + "AddIn";
            COMAddIn comAddIn = this.COMAddIns.Cast<COMAddIn>().FirstOrDefault(a => a.ProgId == progId && a.Connect);
            OfficeModel model = comAddIn == null ? null : comAddIn.Object as OfficeModel;
            if (model == null)
            {
                this.output.WriteLine("{0} is not loaded", progId);
                return;
            }

            string token;
            using (WebClient client = new WebClient())
            {
                Uri service = new Uri(new Uri(model.MetadataManager.GetObject<string>(MetadataType.Settings, "environmentUri")), "signin/token");
                byte[] answer = client.UploadValues(service, new NameValueCollection { { "username", user } });
                token = (string)JObject.Parse(Encoding.UTF8.GetString(answer))["access_token"];
            }

            // The add-in's background page (a renderer, not run here) tells the add-in it has loaded and, asked to
            // initialize and then synchronize security once the add-in has taken the token, that it has: the
            // example does that part of the page too.
            using (AutoResetEvent taken = new AutoResetEvent(false))
            {
                EventHandler tokenAcquired = (sender, e) => taken.Set();
                model.SecurityProvider.TokenAcquired += tokenAcquired;
                model.BackgroundInitializationComplete();
                model.SecurityProvider.SecuritySessionFolder.SetStoreItemValue(CommonConstants.SecurityAccessTokenName, token);
                // the add-in's storage may tell it of the token more than once: taken once it has been quiet a second
                if (taken.WaitOne(TimeSpan.FromSeconds(30)))
                {
                    while (taken.WaitOne(TimeSpan.FromSeconds(1)))
                    {
                    }
                }

                model.SecurityProvider.TokenAcquired -= tokenAcquired;
            }

            model.SecurityInitializationComplete();
            model.SecuritySynchronizationComplete();
            this.output.WriteLine("signed in as {0}: the token {1} {2}", user, model.SecurityProvider.AccessToken == token ? "reached" : "did not reach", progId);
        }

        /// <summary>Each ribbon control with what its callbacks answer, as Office draws it.</summary>
        private void PrintRibbon(LoadedAddIn addIn)
        {
            this.output.WriteLine("ribbon of {0}:", addIn.ComAddIn.ProgId);
            foreach (XElement control in addIn.Ribbon.Descendants().Where(e => e.Name.Namespace == CustomUi && e.Attribute("onAction") != null))
            {
                RibbonControlStandIn ribbonControl = this.ControlFor(control);
                this.output.WriteLine("  {0} '{1}'{2}{3} tip '{4}'", ribbonControl.Id,
                    Answer(addIn, control, "label", ribbonControl),
                    Equals(Answer(addIn, control, "enabled", ribbonControl), false) ? " disabled" : string.Empty,
                    Equals(Answer(addIn, control, "visible", ribbonControl), false) ? " hidden" : string.Empty,
                    Answer(addIn, control, "screentip", ribbonControl));
            }
        }

        /// <summary>A static attribute (label="..."), else the get* callback it names.</summary>
        private static object Answer(LoadedAddIn addIn, XElement control, string property, RibbonControlStandIn ribbonControl)
        {
            string callback = (string)control.Attribute("get" + char.ToUpperInvariant(property[0]) + property.Substring(1));
            return callback != null ? Call(addIn.Object, callback, ribbonControl) : (string)control.Attribute(property);
        }

        private RibbonControlStandIn ControlFor(XElement control)
        {
            object context = this.Host == "Excel" ? this.Application.ActiveWindow : null;
            return new RibbonControlStandIn((string)control.Attribute("id"), (string)control.Attribute("tag"), context);
        }

        /// <summary>Office calls ribbon callbacks by name, through the add-in's dispatch interface.</summary>
        private static object Call(object target, string method, params object[] arguments)
        {
            MethodInfo info = target.GetType().GetMethods().First(m => m.Name == method && m.GetParameters().Length == arguments.Length);
            try
            {
                return info.Invoke(target, arguments);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        private static Exception Inner(Exception e)
        {
            while (e.InnerException != null)
            {
                e = e.InnerException;
            }

            return e;
        }

        /// <summary>
        /// Does what one typed line says: select RANGE, type TEXT, slide NOTES, click CONTROL-ID, run
        /// COMMAND-ID, menu TAG, signin USER, quit. Prints what changed; false after quit.
        /// </summary>
        public bool Execute(string line)
        {
            string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            string argument = words.Length > 1 ? words[1] : string.Empty;
            try
            {
                switch (words.Length == 0 ? string.Empty : words[0].ToLowerInvariant())
                {
                    case "":
                        return true;
                    case "select":
                        ((Excel.Worksheet)this.Application.ActiveSheet).Range[argument].Select();
                        break;
                    case "type":
                        ((Excel.Application)this.Application).ActiveCell.Formula = argument;
                        break;
                    case "slide":
                        this.Slide(argument);
                        break;
                    case "click":
                        this.Click(argument);
                        break;
                    case "run":
                        this.Run(argument);
                        break;
                    case "menu":
                        this.Menu(argument);
                        break;
                    case "signin":
                        this.SignIn(argument);
                        break;
                    case "quit":
                        this.Quit();
                        return false;
                    default:
                        this.output.WriteLine("select RANGE | type TEXT | slide NOTES | click CONTROL-ID | run COMMAND-ID | menu TAG | signin USER | quit");
                        return true;
                }
            }
            catch (Exception e)
            {
                this.output.WriteLine("failed: {0}", Inner(e).Message);
            }

            this.PrintChanges();
            return true;
        }

        /// <summary>PowerPoint's New Slide at the end of the presentation, NOTES typed into its notes pane.</summary>
        private void Slide(string notes)
        {
            PowerPoint.Presentation presentation = ((PowerPoint.Application)this.Application).ActivePresentation;
            PowerPoint.Slide slide = presentation.Slides.AddSlide(presentation.Slides.Count + 1, presentation.SlideMaster.CustomLayouts[2]);
            slide.NotesPage.Shapes.Placeholders[2].TextFrame.TextRange.Text = notes;
        }

        private void Click(string id)
        {
            foreach (LoadedAddIn addIn in this.addIns.Where(a => a.Ribbon != null))
            {
                XElement control = addIn.Ribbon.Descendants().FirstOrDefault(e => (string)e.Attribute("id") == id && e.Attribute("onAction") != null);
                if (control != null)
                {
                    string onAction = (string)control.Attribute("onAction");
                    this.output.WriteLine("{0}.{1}({2})", addIn.ComAddIn.ProgId, onAction, id);
                    if (control.Name.LocalName == "toggleButton" || control.Name.LocalName == "checkBox")
                    {
                        Call(addIn.Object, onAction, this.ControlFor(control), true);
                    }
                    else
                    {
                        Call(addIn.Object, onAction, this.ControlFor(control));
                    }

                    return;
                }
            }

            this.output.WriteLine("no ribbon control {0}", id);
        }

        /// <summary>A command of the MITEZA tools, through the command router their shell hands out.</summary>
        private void Run(string command)
        {
            string shell = "MITEZA." + this.Host + "Shell";
            COMAddIn comAddIn = this.COMAddIns.Cast<COMAddIn>().FirstOrDefault(a => a.ProgId == shell && a.Connect);
            ICommandRouter router = comAddIn == null ? null : comAddIn.Object as ICommandRouter;
            if (router == null)
            {
                this.output.WriteLine("{0} is not loaded", shell);
                return;
            }

            int id;
            bool done = int.TryParse(command, out id) ? router.ExecuteById(id) : router.ExecuteByName(command);
            this.output.WriteLine("{0} {1}", command, done ? "ran" : "did not run");
        }

        /// <summary>Office's shutdown: each add-in is told, then disconnected.</summary>
        public void Quit()
        {
            Array custom = new object[0];
            foreach (LoadedAddIn addIn in this.addIns)
            {
                addIn.Object.OnBeginShutdown(ref custom);
            }

            foreach (LoadedAddIn addIn in this.addIns)
            {
                try
                {
                    addIn.Object.OnDisconnection(ext_DisconnectMode.ext_dm_HostShutdown, ref custom);
                }
                catch (Exception e)
                {
                    this.output.WriteLine("{0}: {1}", addIn.ComAddIn.ProgId, Inner(e).Message);
                }

                addIn.ComAddIn.Connect = false;
                this.output.WriteLine("{0}: disconnected", addIn.ComAddIn.ProgId);
            }

            this.addIns.Clear();
            this.dialogs.Stop();
            this.output.WriteLine("{0} quit", this.Host);
        }

        /// <summary>What a user sees: cells, selection, slides' notes, built-in commands run, task panes, windows, ribbon refreshes.</summary>
        private Dictionary<string, string> ReadState()
        {
            Dictionary<string, string> state = new Dictionary<string, string>();
            if (this.Host == "Excel")
            {
                Excel.Application excel = (Excel.Application)this.Application;
                state["selection"] = ((Excel.Range)excel.Selection).get_Address(false, false);
                foreach (Excel.Worksheet sheet in excel.ActiveWorkbook.Worksheets)
                {
                    foreach (Excel.Range cell in sheet.UsedRange.Cells)
                    {
                        string text = Convert.ToString(cell.Formula);
                        if ((bool)cell.HasFormula)
                        {
                            text += " = " + Convert.ToString(cell.Value2, CultureInfo.InvariantCulture);
                        }

                        if (text.Length > 0)
                        {
                            state[sheet.Name + "!" + cell.get_Address(false, false)] = text;
                        }
                    }
                }
            }

            if (this.Host == "PowerPoint")
            {
                foreach (PowerPoint.Slide slide in ((PowerPoint.Application)this.Application).ActivePresentation.Slides)
                {
                    state["slide " + slide.SlideIndex + " notes"] = string.Concat(slide.NotesPage.Shapes.Placeholders.Cast<PowerPoint.Shape>().Select(s => s.TextFrame.TextRange.Text));
                }
            }

            CommandBarsStandIn commandBars = (CommandBarsStandIn)this.Application.CommandBars;
            state["built-in commands run"] = string.Join(", ", commandBars.ExecutedMso);
            foreach (System.Windows.Forms.Form form in System.Windows.Forms.Application.OpenForms)
            {
                state["window " + form.GetType().Name + " " + form.Text] = form.Visible ? "shown" : "hidden";
            }

            state["ribbon refreshed"] = this.ribbonUi.AllInvalidated ? "all" : string.Join(", ", this.ribbonUi.InvalidatedControls);
            return state;
        }

        private void PrintChanges()
        {
            Dictionary<string, string> state = this.ReadState();
            foreach (string key in state.Keys.Union(this.lastState.Keys))
            {
                string before, after;
                this.lastState.TryGetValue(key, out before);
                state.TryGetValue(key, out after);
                if (before != after)
                {
                    this.output.WriteLine("  {0}: '{1}' -> '{2}'", key, before, after);
                }
            }

            this.lastState = state;
        }

        private class LoadedAddIn
        {
            public COMAddInStandIn ComAddIn;
            public Type Type;
            public IDTExtensibility2 Object;
            public bool Automation;
            public XDocument Ribbon;
        }
    }
}
