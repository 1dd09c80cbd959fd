/*
 * Renders an arithmetic expression as one line of inline text, rebuilt from its
 * ArithmeticExpressionViewModel whenever the DataContext changes or a "TraceUI:DisplayModeChanged"
 * message arrives. Each rebuild clears textBody, adds an origin marker (the bold root cell address
 * or an fx icon), then adds one Run per entry of InlineViewComponents. Sheet-element runs bind
 * their colours to the element and activate it on click. Dispose unsubscribes from PubSub and
 * disposes the view model, so it should run while the DataContext is still set.
 */
using System;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows;

namespace MITEZA.TraceUi
{
    /// <summary>
    /// Interaction logic for ArithmeticExpressionInlineView.xaml
    /// </summary>
    public partial class ArithmeticExpressionInlineView : UserControl, IDisposable
    {
        public ArithmeticExpressionInlineView()
        {
            InitializeComponent();
            // Every DataContext change rebuilds the text, including the first assignment after
            // InitializeComponent.
            DataContextChanged += ArithmeticExpressionInlineView_DataContextChanged;
        }

        public ArithmeticExpressionViewModel ViewModel
        {
            get { return DataContext as ArithmeticExpressionViewModel; }
        }

        /// <summary>
        /// Clears the old inlines first, so a null new context leaves the line empty instead of
        /// showing the previous expression.
        /// </summary>
        private void ArithmeticExpressionInlineView_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            textBody.Inlines.Clear();

            if (ViewModel !=null )
            {
                // Subscribes only on the null-to-value transition, so switching from one view
                // model to another does not add a second subscription and Repopulate is not run
                // twice per message.
                if (e.OldValue == null && e.NewValue !=null)
                {
                    ViewModel.PubSub.Subscribe("TraceUI:DisplayModeChanged", Repopulate);
                }

                PopulateOriginRepresentation();
                PopulateFormulaBody();
            }
        }

        public void Dispose()
        {
            if (ViewModel != null)
            {
                ViewModel.PubSub.Unsubscribe("TraceUI:DisplayModeChanged", Repopulate);
                ViewModel.Dispose();
            }
        }

        /// <summary>
        /// Runs the same clear-and-populate sequence as a DataContext change; clearing first keeps
        /// repeated display-mode messages from appending duplicate runs.
        /// </summary>
        private void Repopulate(object sender, PubSub.Message message)
        {
            if (ViewModel != null)
            {
                textBody.Inlines.Clear();
                PopulateOriginRepresentation();
                PopulateFormulaBody();
            }
        }

        /// <summary>
        /// A root expression starts with its owning formula cell's address as a clickable bold run,
        /// but only when DirectParent is a FormulaCellViewModel. A nested expression starts with
        /// the "fxIcon"-styled image instead.
        /// </summary>
        private void PopulateOriginRepresentation()
        {
            if (ViewModel.IsRoot)
            {
                var parent = ViewModel.DirectParent as FormulaCellViewModel;

                if (parent !=null)
                {
                    var rootCell = new Run(parent.DisplayAddress) { FontWeight = FontWeights.Bold, Cursor = Cursors.Hand };
                    rootCell.MouseLeftButtonDown += new MouseButtonEventHandler((s, e) =>
                                                                                    {
                                                                                        parent.ActivateWithoutGoto();
                                                                                    });
                    textBody.Inlines.Add(rootCell);
                }                
            }
            else
            {               
                var icon = new System.Windows.Controls.Image()
                               {
                                   Style = (Style)FindResource("fxIcon"),
                                   VerticalAlignment = VerticalAlignment.Bottom,
                                   Margin = new Thickness(0, 0, 0, -3)                                 
                               };

                textBody.Inlines.Add(icon);
           }
        }

        /// <summary>
        /// Walks InlineViewComponents in order. For example, ["SUM(", A1, ",", B2, ")"], with A1
        /// and B2 as sheet elements, gives five runs; "SUM(", "," and ")" take the plain text
        /// colour, and A1 and B2 get bound colours and click handlers. Entries of any other type
        /// still add an empty Run.
        /// </summary>
        private void PopulateFormulaBody()
        {
            TreeElementViewModelBase lastDisplayChild = null;

            for (int i = 0; i < ViewModel.InlineViewComponents.Count; i++)
            {
                var obj = ViewModel.InlineViewComponents[i];

                var run = new Run();

                if (obj is string)
                {
                    run.Text = obj as string;
                    run.Foreground = (ViewModel.SheetObjectParent).PlainTextColor;
                }
                else if (obj is ISheetElementViewModel)
                {
                    var casted = obj as ISheetElementViewModel;
                    run.Text = casted.InlineDisplay;
                    // The element becomes the run's DataContext so the two relative bindings below
                    // resolve against its BackgroundColor and Color, and the run follows later
                    // colour changes.
                    run.DataContext = obj;

                    var backgroundColorBind = new Binding("BackgroundColor");
                    run.SetBinding(Run.BackgroundProperty, backgroundColorBind);                 
                    var fontColorBind = new Binding("Color");
                    run.SetBinding(Run.ForegroundProperty, fontColorBind);

                    run.Cursor = Cursors.Hand;
                    run.MouseLeftButtonDown += new MouseButtonEventHandler((s, e) =>
                                                                               {
                                                                                   casted.ActivateWithoutGoto();
                                                                               });

                    var treeElement = casted as TreeElementViewModelBase;

                    if (treeElement !=null)
                    {
                        // Overwritten on each match, so after the loop it holds the last tree
                        // element in display order (B2 in the example above).
                        lastDisplayChild = treeElement;
                    }
                }

                textBody.Inlines.Add(run);
            }

            if(lastDisplayChild !=null)
            {
                // Only the final element is flagged; BasicCellTreeView's layout handler reads
                // IsLastDisplayChild to decide when to log timing. The flag is never cleared here,
                // so a repopulate sets it again on the same element.
                lastDisplayChild.IsLastDisplayChild = true;
            }
        }

        private void EditFormula(object sender, MouseButtonEventArgs e)
        {
            ViewModel.SetFormulaEditMode(true);
        }

        /// <summary>
        /// Re-raises CanEdit and EditFormulaIconTooltip so the edit icon's tooltip shows the
        /// current reason before it opens.
        /// </summary>
        private void RefreshEditTooltip(object sender, MouseEventArgs e)
        {
            ViewModel.UpdateEditFormulaCapability();
        }  
    }
}
