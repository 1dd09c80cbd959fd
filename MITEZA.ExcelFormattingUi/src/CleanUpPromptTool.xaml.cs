/*
 * Shows a confirmation dialog before an Excel cleanup, with text naming which cleanups the adapter
 * reports as enabled, and then runs the cleanup on the saved workbook or on a Save As copy.
 * ShowOfficeDialog builds the view, gives it a CleanUpPromptViewModel wrapping the caller's
 * adapter, shows it and disposes it afterwards. Each command receives the host window as its
 * parameter, calls into the adapter, and closes that window through CloseWindow. The description
 * text is rebuilt from the adapter's three Clean* answers every time it is read.
 */
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;

using FENDALIO.Interfaces;
using MITEZA.Localization;
using MITEZA.OfficeUi.Commands;
using System.Collections.Generic;

namespace MITEZA.ExcelFormattingUi
{
    public partial class CleanUpPromptView
    {
        /// <summary>
        /// Fixed dialog dimensions applied through FormSize in the constructor.
        /// </summary>
        private static readonly double _height = 200;
        private static readonly double _width = 500;

        /// <summary>
        /// Passes the localized prompt title to the base constructor.
        /// </summary>
        public CleanUpPromptView() : base(ResourceStrings.Excel_CleanUpToolCleanPrompt_Title)
        {
            InitializeComponent();

            // Shows the dialog without a window border.
            FormStyle = FormBorderStyle.None;
            FormSize = new System.Windows.Size(_width, _height);
        }

        public static void ShowOfficeDialog(ICleanUpToolAdapter adapter)
        {
            // The view is disposed once ShowOfficeDialog returns.
            using (CleanUpPromptView view = new CleanUpPromptView())
            {
                // The adapter supplied by the caller replaces any design-time data context.
                view.DataContext = new CleanUpPromptViewModel(adapter);
                view.ShowOfficeDialog();
            }
            return;
        }
    }

    public class CleanUpPromptViewModel
    {
        /// <summary>
        /// Chains to the adapter constructor with MockCleanUpToolAdapter.
        /// </summary>
        public CleanUpPromptViewModel() : this(new MockCleanUpToolAdapter()) { }

        public ICleanUpToolAdapter Adapter { get; private set; }
        /// <summary>
        /// Overwritten by every buildDescription2 call with the unformatted, not yet lowercased
        /// text.
        /// </summary>
        public string dynamicDescription2 = "";
        public CleanUpPromptViewModel(ICleanUpToolAdapter adapter)
        {
            Adapter = adapter;
            AcceptCleanCommand = new RelayCommand<OfficeUi.Core.BaseOfficeWPFHost>(AcceptClean);
            CancelCleanCommand = new RelayCommand<OfficeUi.Core.BaseOfficeWPFHost>(CancelClean);
            SaveAsCommand = new RelayCommand<OfficeUi.Core.BaseOfficeWPFHost>(SaveAs);
            // The returned string is discarded here; the call only fills dynamicDescription2.
            this.buildDescription2();
        }

        public ICommand AcceptCleanCommand { get; private set; }
        public ICommand CancelCleanCommand { get; private set; }
        public ICommand SaveAsCommand { get; private set; }

        /// <summary>
        /// Recomputed on every read, so the adapter is queried again each time a binding asks.
        /// </summary>
        public string DynamicDescription2
        {
            get
            {
                return buildDescription2();
            }
        }

        /// <summary>
        /// If named ranges and styles are enabled, the list holds the named-ranges text and the
        /// unused-styles/number-formats text joined by ", ". This goes after the lowercase cleanup
        /// word, and the whole string is lowercased and inserted into Description1. With nothing
        /// enabled, cleaningInfo is empty and only a trailing space follows the word.
        /// </summary>
        private string buildDescription2()
        {
            dynamicDescription2 = ResourceStrings.Excel_CleanUpToolCleanupLowercase;
            var list = new List<string>(3);
            if (Adapter.CleanNamedRanges())
            {
                list.Add(ResourceStrings.Excel_CleanUpTool_NamedRanges);
            }
            if (Adapter.CleanUsedRanges())
            {
                list.Add(ResourceStrings.Excel_CleanUpTool_UsedRanges);
            }
            if (Adapter.CleanStyles())
            {
                list.Add(ResourceStrings.Excel_CleanUpTool_UnusedStyles + "/" + ResourceStrings.Excel_CleanUpTool_NumberFormats);
            }
            var cleaningInfo = string.Join(", ", list);            
            dynamicDescription2 = dynamicDescription2 + " " + cleaningInfo;

            return string.Format(ResourceStrings.Excel_CleanUpToolCleanPrompt_Description1, dynamicDescription2.ToLower());
        }

        private void CancelClean(OfficeUi.Core.BaseOfficeWPFHost window)
        {
            CloseWindow(window);
        }

        private void AcceptClean(OfficeUi.Core.BaseOfficeWPFHost window)
        {
            // A null name skips the cleanup, but the window is still closed.
            string currentWorkbookName = Adapter.SaveActiveWorkbook();
            if (currentWorkbookName != null)
            {
                Adapter.CleanUp(currentWorkbookName);
            }
            CloseWindow(window);
        }

        private void SaveAs(OfficeUi.Core.BaseOfficeWPFHost window)
        {
            string resultPath = Adapter.SaveAs();
            // A null or empty path leaves the dialog open with nothing cleaned, so the user can
            // choose again.
            if (resultPath != null && !resultPath.Equals(""))
            {
                Adapter.CleanUp(resultPath);
                CloseWindow(window);
            }
        }

        /// <summary>
        /// A null host window is ignored.
        /// </summary>
        private void CloseWindow(OfficeUi.Core.BaseOfficeWPFHost window)
        {
            if (window != null)
            {
                window.Close();
            }
        }
    }

    /// <summary>
    /// Mock adapter used for design-time data only!
    /// Depending on your needs, this can be an empty stub with NotImplementedExceptions()
    /// or you can provide a valid implementation that generates sample data for your data visualization in Expression Blend/Studio
    /// </summary>
    class MockCleanUpToolAdapter : ICleanUpToolAdapter
    {
        public bool CleanNamedRanges()
        {
            throw new System.NotImplementedException();
        }

        public bool CleanStyles()
        {
            throw new System.NotImplementedException();
        }

        public void CleanUp(string filePath)
        {
            throw new System.NotImplementedException();
        }

        public bool CleanUsedRanges()
        {
            throw new System.NotImplementedException();
        }

        public void OpenCleaningPrompt(bool cleanNamedranges, bool cleanStyles, bool cleanUsedRanges)
        {
            throw new System.NotImplementedException();
        }

        public string SaveActiveWorkbook()
        {
            throw new System.NotImplementedException();
        }

        public string SaveAs()
        {
            throw new System.NotImplementedException();
        }
    }
}
