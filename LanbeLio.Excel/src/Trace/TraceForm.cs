using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Application = FENDALIO.ExcelWrappers.Application;
using WpfMedia = System.Windows.Media;

namespace LanbeLio.Excel.Trace
{
    /// <summary>
    /// The basic trace window: lists what a provider traced from the active cell, each entry in its
    /// highlight colour; choosing an entry goes to it in the workbook. One window is open at a
    /// time.
    /// </summary>
    public class TraceForm : Form
    {
        private static TraceForm s_window;

        private readonly ITraceDataProvider _provider;
        private readonly ListBox _entries;
        private readonly Label _formula;

        private TraceForm(TraceType traceType, ITraceDataProvider provider)
        {
            _provider = provider;

            Text = traceType == TraceType.Precedents ? "Trace Precedents" : "Trace Dependents";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Size = new Size(420, 320);

            _formula = new Label { Dock = DockStyle.Bottom, Height = 40, AutoEllipsis = true };
            _entries = new ListBox { Dock = DockStyle.Fill, DrawMode = DrawMode.OwnerDrawFixed, IntegralHeight = false };
            _entries.DrawItem += DrawEntry;
            _entries.DoubleClick += (sender, e) => GoToSelectedEntry();
            _entries.KeyDown += (sender, e) => { if (e.KeyCode == Keys.Enter) GoToSelectedEntry(); };
            _entries.SelectedIndexChanged += ShowFormulaOfSelectedEntry;
            Controls.Add(_entries);
            Controls.Add(_formula);

            _entries.Items.AddRange(provider.RunTrace().Cast<object>().ToArray());
        }

        /// <summary>
        /// The entries in the order the provider traced them.
        /// </summary>
        public TracedParameter[] Entries
        {
            get { return _entries.Items.Cast<TracedParameter>().ToArray(); }
        }

        /// <summary>
        /// The open window, or null.
        /// </summary>
        public static TraceForm Current
        {
            get { return s_window; }
        }

        /// <summary>
        /// Closes any open trace window, runs the provider's trace and shows its entries.
        /// </summary>
        public static void ShowWindowWithProvider(Application application, TraceType traceType, ITraceDataProvider provider)
        {
            EnsureCloseWindow(false);
            s_window = new TraceForm(traceType, provider);
            s_window.FormClosed += (sender, e) => { if (s_window == sender) s_window = null; };
            s_window.Show();
        }

        /// <summary>
        /// Closes the open trace window if there is one; with reHideAll the provider first hides
        /// again what going to entries unhid.
        /// </summary>
        public static void EnsureCloseWindow(bool reHideAll)
        {
            TraceForm window = s_window;
            if (window == null)
                return;

            s_window = null;
            if (reHideAll)
                window._provider.ReHideAll();
            window.Close();
            window.Dispose();
        }

        private void GoToSelectedEntry()
        {
            var entry = _entries.SelectedItem as TracedParameter;
            if (entry != null)
                _provider.GoToSelection(entry);
        }

        private void ShowFormulaOfSelectedEntry(object sender, EventArgs e)
        {
            var entry = _entries.SelectedItem as TracedParameter;
            if (entry == null || _provider.TraceType != TraceType.Dependents)
            {
                _formula.Text = string.Empty;
                return;
            }
            _formula.Text = _provider.GetDependentFormulaInfo(entry).formulaText ?? string.Empty;
        }

        private void DrawEntry(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index < 0)
                return;

            var entry = (TracedParameter)_entries.Items[e.Index];
            Color color = e.ForeColor;
            var brush = entry.HighlightBrush as WpfMedia.SolidColorBrush;
            if (brush != null && (e.State & DrawItemState.Selected) == 0)
                color = Color.FromArgb(brush.Color.A, brush.Color.R, brush.Color.G, brush.Color.B);
            TextRenderer.DrawText(e.Graphics, entry.Text, e.Font, e.Bounds, color, TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
            e.DrawFocusRectangle();
        }
    }
}
