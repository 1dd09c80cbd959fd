/*
 * Scrolls a tree view item into view when it becomes selected, for items whose
 * IsBroughtIntoViewWhenSelected attached property is true. Setting the property hooks or unhooks
 * the item's Selected event. Each selection feeds the item into one shared EventHandlerThrottle,
 * which later hands OnDoneSelectingTreeViewItems a queue of collected items. Only the last item in
 * that queue is brought into view.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using LanbeLio.OfficeFormula.UI.Windows.Threading;

namespace LanbeLio.OfficeFormula.UI.Windows.Behaviors
{
    public static class TreeViewItemBehaviors
    {
        public static readonly DependencyProperty IsBroughtIntoViewWhenSelectedProperty =
            DependencyProperty.RegisterAttached("IsBroughtIntoViewWhenSelected",
                typeof (bool),
                typeof (TreeViewItemBehaviors),
                new UIPropertyMetadata(false, OnIsBroughtIntoViewWhenSelectedChanged));

        /// <summary>
        /// One static throttle serves every tree view, so selections from different trees are
        /// gathered into the same queue.
        /// </summary>
        private static EventHandlerThrottle<TreeViewItem> s_selectionChangedThrottle = new EventHandlerThrottle<TreeViewItem>(50, OnDoneSelectingTreeViewItems);

        public static bool GetIsBroughtIntoViewWhenSelected(TreeViewItem treeViewItem)
        {
            return (bool) treeViewItem.GetValue(IsBroughtIntoViewWhenSelectedProperty);
        }

        public static void SetIsBroughtIntoViewWhenSelected(TreeViewItem treeViewItem, bool value)
        {
            treeViewItem.SetValue(IsBroughtIntoViewWhenSelectedProperty, value);
        }

        static void OnIsBroughtIntoViewWhenSelectedChanged(DependencyObject depObj, DependencyPropertyChangedEventArgs e)
        {
            var item = depObj as TreeViewItem;
            if (item == null)
                return;
            // A non-bool value leaves the handler unchanged instead of throwing on the cast.
            if(!(e.NewValue is bool))
                return;
            if ((bool) e.NewValue)
                item.Selected += OnTreeViewItemSelected;
            else
                item.Selected -= OnTreeViewItemSelected;

        }

        static void OnTreeViewItemSelected(object sender, RoutedEventArgs e)
        {
            // Selected is a routed event that bubbles through ancestor items, so this check acts
            // only on the item that was actually selected.
            if (sender != e.OriginalSource)
                return;
            var item = e.OriginalSource as TreeViewItem;
            if (item != null)
            {
                s_selectionChangedThrottle.AddArgument(item);
            }
        }

        /// <summary>
        /// Bring the selected TreeViewItem into view after selection changes have happened.
        /// </summary>
        /// <param name="changes"></param>
        static void OnDoneSelectingTreeViewItems(Queue<TreeViewItem> changes)
        {
            // The most recently queued item wins; earlier selections in the same batch are not
            // scrolled to.
            changes.Last().BringIntoView();
        }
    }
}
