/*
 * Hosts the window that edits a custom format cycle. Each constructor that takes an adapter builds
 * a CustomCycleEditorViewModel from it, optionally with a cycle id or a cycle object, and binds it
 * as DataContext. The styles list is reordered by dragging. Mouse down records the start point and
 * whether dragging is allowed. Moving past the system drag threshold starts DoDragDrop. Drag-over
 * and drop events then move the entry within AddedStyles, while window-level drag overrides paint
 * and clear a highlight on the row under the pointer.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using MITEZA.OfficeUi;
using MITEZA.OfficeUi.Core;
using MITEZA.StylesAndCyclesUi.Shared;
using FENDALIO.Interfaces;

namespace MITEZA.StylesAndCyclesUi.Cycles
{
    /// <summary>
    /// Interaction logic for CustomCycleEditor.xaml
    /// </summary>
    public partial class CustomCycleEditor : BaseOfficeWPFHost
    {
        /// <summary>
        /// Fixed window size in device-independent units, applied through FormSize before the XAML
        /// loads.
        /// </summary>
        private const int _width = 550;
        private const int _height = 620;

        private CustomCycleEditorViewModel _viewModel;
        private Point _mouseDownPoint;
        /// <summary>
        /// Current position of the dragged entry in AddedStyles; it follows each move during a drag
        /// and is -1 after a drop.
        /// </summary>
        private int _dragTargetIndex;
        /// <summary>
        /// Set on each mouse down; when false, both starting a drag and handling drag events are
        /// skipped.
        /// </summary>
        private bool _allowDragDrop;

        /// <summary>
        /// Every other constructor chains here, so the size and XAML are set up before a view model
        /// is created; used alone, it leaves _viewModel unassigned.
        /// </summary>
        public CustomCycleEditor(string windowTitle) : base(windowTitle)
        {
            FormSize = new Size(_width, _height);
            InitializeComponent();
        }

        public CustomCycleEditor(IStylesAndCyclesAdapter adapter, string windowTitle)
            : this(windowTitle)
        {
            _viewModel = new CustomCycleEditorViewModel(adapter);
            DataContext = _viewModel;
        }

        public CustomCycleEditor(string CycleId, IStylesAndCyclesAdapter adapter, string windowTitle)
            : this(windowTitle)
        {
            _viewModel = new CustomCycleEditorViewModel(CycleId, adapter);
            DataContext = _viewModel;
        }

        public CustomCycleEditor(CustomFormatCycle cycle, IStylesAndCyclesAdapter adapter, string windowTitle)
          : this(windowTitle)
        {
            _viewModel = new CustomCycleEditorViewModel(cycle, adapter);
            DataContext = _viewModel;
        }

        public override void Dispose()
        {
            (DataContext as IDisposable)?.Dispose();
        }

       
        private void _newStyleCombo_KeyDown(object sender, KeyEventArgs e)
        {
            // Return commits the combo's entry through the view model; marking it handled stops
            // the key from routing further.
            if (e.Key == Key.Return)
            {
                _viewModel.ComitStylesCombo();
                e.Handled = true;
            }
        }

        #region Drag & Drop events

        private void Styles_RegisterMouseDown(object sender, MouseButtonEventArgs e)
        {
            // A source that is not a UIElement counts as draggable; an element with AllowDrop
            // false blocks dragging for this press.
            _allowDragDrop = (e.OriginalSource as UIElement)?.AllowDrop ?? true;
            // Measured relative to the window root so it can be compared with positions taken in
            // mouse-move events.
            _mouseDownPoint = e.GetPosition(null);
        }

        private void Styles_StartDrag(object sender, MouseEventArgs e)
        {
            if (!_allowDragDrop) return;

            Point pos = e.GetPosition(null);
            Vector diff = _mouseDownPoint - pos;

            if (e.LeftButton == MouseButtonState.Pressed &&
                (Math.Abs(diff.X) > SystemParameters.MinimumHorizontalDragDistance ||
                 Math.Abs(diff.Y) > SystemParameters.MinimumVerticalDragDistance))
            {
                ListViewItem listItem = UIHelper.GetVisualAncestor<ListViewItem>((DependencyObject)e.OriginalSource);
                ExtendedStyleViewModel item = (ExtendedStyleViewModel)listItem?.DataContext;

                if (item != null)
                {
                    // The start index comes from the list's selection, not from the item under the
                    // pointer.
                    _dragTargetIndex = StylesList.SelectedIndex;
                    DataObject dragData = new DataObject("CycleItemViewModel", item);
                    // DoDragDrop blocks until the drag ends, and the DragOver and Drop handlers
                    // run meanwhile.
                    DragDrop.DoDragDrop(listItem, dragData, DragDropEffects.Move | DragDropEffects.Copy);
                }
            }
        }

        private void Styles_DoDrag(object sender, DragEventArgs e)
        {
            HandleDrag(sender, e, false);
        }

        private void Styles_DoDrop(object sender, DragEventArgs e)
        {
            HandleDrag(sender, e, true);

            ListViewItem listItem = UIHelper.GetVisualAncestor<ListViewItem>((DependencyObject)e.OriginalSource);
            if (listItem != null)
            {
                // Removes the hover highlight that OnDragOver set, so the row falls back to its
                // styled background.
                listItem.ClearValue(BackgroundProperty);
            }
        }

        private void HandleDrag(object sender, DragEventArgs e, bool isDrop)
        {
            if (!_allowDragDrop) return;

            // Requiring sender to equal e.Source limits handling to this list and to this data
            // format.
            if (e.Data.GetDataPresent("CycleItemViewModel") && sender == e.Source)
            {
                ListViewItem listItem = UIHelper.GetVisualAncestor<ListViewItem>((DependencyObject)e.OriginalSource);
                if (listItem == null)
                {
                    e.Effects = DragDropEffects.None;
                    return;
                }

                ExtendedStyleViewModel dropItem = (ExtendedStyleViewModel)listItem.DataContext;
                e.Effects = DragDropEffects.Move;

                // IndexOf gives -1 when the hovered item is not in AddedStyles, which skips the
                // move below.
                int dropTargetIndex = _viewModel.AddedStyles.IndexOf(dropItem);

                if (_dragTargetIndex >= 0 && dropTargetIndex >= 0)
                {
                    // For example, dragging from index 0 over the item at 2 calls Move(0, 2), and
                    // hovering next over index 1 then calls Move(2, 1).
                    _viewModel.AddedStyles.Move(_dragTargetIndex, dropTargetIndex);
                }

                // Carrying the new index lets later DragOver events move the entry from where it
                // now sits; -1 after a drop stops later events from moving anything.
                _dragTargetIndex = isDrop ? -1 : dropTargetIndex;
            }
        }

        protected override void OnDragOver(DragEventArgs e)
        {
            ListViewItem listItem = UIHelper.GetVisualAncestor<ListViewItem>((DependencyObject) e.OriginalSource);
            if (listItem != null)
            {
                BrushConverter converter = new BrushConverter();
                // ClearValue in OnDragLeave and in the drop handler removes this local highlight
                // again.
                listItem.Background = (Brush)converter.ConvertFrom("#E4F0FE");
            }

            base.OnDragOver(e);
        }

        protected override void OnDragEnter(DragEventArgs e)
        {
            ListViewItem listItem = UIHelper.GetVisualAncestor<ListViewItem>((DependencyObject)e.OriginalSource);
            // On enter, only a row that is already selected gets the highlight; OnDragOver
            // highlights any row.
            if (listItem != null && listItem.IsSelected)
            {
                BrushConverter converter = new BrushConverter();
                listItem.Background = (Brush)converter.ConvertFrom("#E4F0FE");
            }

            base.OnDragEnter(e);
        }

        protected override void OnDragLeave(DragEventArgs e)
        {
            ListViewItem listItem = UIHelper.GetVisualAncestor<ListViewItem>((DependencyObject)e.OriginalSource);
            if (listItem != null)
            {
                listItem.ClearValue(BackgroundProperty);
            }

            base.OnDragLeave(e);
        }

        #endregion
    }
}
