/*
 * Holds the view model for one metric tree, taken from a MetricTreeProvider by id, and tracks
 * which of its items is selected. It builds the item view models the first time Items is read,
 * using a factory and a metric provider found through the ServiceLocator. When a metric is
 * selected it can be dragged out as text. GetSelectedItemAsSearchable turns the selection into a
 * cache search item, and Select does the reverse. Select finds the matching folder by depth and
 * name, then the metric inside it, and marks that item as selected.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using LanbeLio.OfficeFormulas.Builder.Models.MetricTree;
using LanbeLio.OfficeFormulas.Builder.Services;
using LanbeLio.OfficeFormulas.ContentCache;
using LanbeLio.OfficeFormulas.MetricLookup;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.ViewModel;
using Microsoft.Practices.ServiceLocation;

namespace LanbeLio.OfficeFormulas.Builder.ViewModels
{
    public class MetricTreeViewModel : NotificationObject, IMetricTreeViewModel
    {
        private Models.MetricTree.MetricTree _tree;
        private ReadOnlyCollection<IMetricTreeItemViewModel> _items;
        private MetricTreeProvider _treeProvider;
        private IMetricTreeItemViewModel _selectedItem;
        private CompositeCommand _addMetricsCommand;
        private CompositeCommand _addFormulasCommand;
        private DelegateCommand<UIElement> _doDragDropCommand;

        public MetricTreeViewModel() : this(0, null)
        {
        }

        public MetricTreeViewModel(int treeId, MetricTreeProvider treeProvider)
        {
            // treeId is used as the key into the provider's Items, so it must already exist there.
            _tree = treeProvider.Items[treeId];
            _treeProvider = treeProvider;
            // Passing true makes the composite track its registered commands' activity, so only
            // commands that are active count toward CanExecute and Execute.
            _addFormulasCommand = new CompositeCommand(true);
            _addMetricsCommand = new CompositeCommand(true);
        }

        public int Id
        {
            get { return _tree.Id; }
        }

        public string DisplayName
        {
            get { return _tree.DisplayName; }
        }
     
        public ReadOnlyCollection<IMetricTreeItemViewModel> Items
        {
            get
            {
                // Built once and then cached, so later changes to the tree's items do not show up
                // in this collection.
                if(_items == null)
                {
                    // .Result blocks the calling thread until the metric provider task finishes.
                    var metricProvider = ServiceLocator.Current.GetInstance<IModelsService>().DoGetMetricProvider().Result;
                    var factory = ServiceLocator.Current.GetInstance<IViewModelFactory>();
                    _items = new ReadOnlyCollection<IMetricTreeItemViewModel>(_tree.Items
                        .Select(mti => factory.GetMetricTreeItemViewModel(mti, _treeProvider, metricProvider)).ToList());
                }
                return _items;
            }
        }

        public IMetricTreeItemViewModel SelectedItem
        {
            get => _selectedItem;
            // Only the SelectedItemChanged event is raised here, not PropertyChanged, and it fires
            // even when the same item is assigned again.
            set
            {
                _selectedItem = value;
                RaiseSelectedItemChanged();
            }
        }

        public event Action<IMetricTreeItemViewModel> SelectedItemChanged;

        public CompositeCommand AddFormulasCommand
        {
            get { return _addFormulasCommand; }
        }
        public CompositeCommand AddMetricsCommand
        {
            get { return _addMetricsCommand; }
        }
        public ICommand DoDragDropCommand
        {
            get
            {
                if(_doDragDropCommand == null)
                {
                    // The CanExecute predicate lets a drag start only when the selected item has a
                    // metric, and OnDoDragDropCommand relies on that when it reads
                    // SelectedItem.Metric.
                    _doDragDropCommand = new DelegateCommand<UIElement>(source =>
                    {
                        OnDoDragDropCommand(source);
                    },
                    source => SelectedItem != null && SelectedItem.HasMetric);
                }
                return _doDragDropCommand;
            }
        }

        private void OnDoDragDropCommand(UIElement dragSource)
        {
            // Shift is checked before Ctrl, so holding both drags the display name. With neither
            // key held, the metric's formula text is dragged.
            string idToDrag = null;
            if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift)) // appender id if shift key is down
            {
                idToDrag = SelectedItem.DisplayName;
            }
            else if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl)) // descriptive name
            {
                idToDrag = SelectedItem.Description;
            }
            else
            {
                idToDrag = new Formula(SelectedItem.Metric).ToString();
            }
            // If the chosen text is null or whitespace, for example an empty description, no drag
            // starts.
            if (!String.IsNullOrWhiteSpace(idToDrag))
            {
                var dataObject = new DataObject(System.Windows.DataFormats.Text, idToDrag);
                // Offers only a copy effect, carrying plain text.
                DragDrop.DoDragDrop(dragSource, dataObject, DragDropEffects.Copy);
            }
        }

        /// <summary>
        /// Returns null when nothing is selected. A metric becomes a MetricSearchItem, and a folder
        /// becomes a FolderSearchItem.
        /// </summary>
        public CacheItemBase GetSelectedItemAsSearchable(string tabTitle)
        {
            CacheItemBase itemToCache = null;
            if(SelectedItem != null)
            {
                if(SelectedItem.HasMetric)
                {
                    FolderSearchItem parent = null;
                    // A metric with no parent folder gets a null Parent. Select then finds it
                    // through its top-level id scan.
                    if(SelectedItem.Parent != null)
                    {
                        parent = new FolderSearchItem()
                        {   
                            TabTitle = tabTitle,
                            MetricTreeName = DisplayName,
                            FolderName = SelectedItem.Parent.DisplayName,
                            Depth = SelectedItem.Parent.Depth
                        };
                    }
                    itemToCache = new MetricSearchItem()
                    {
                        Id = SelectedItem.Metric.Id,
                        Name = SelectedItem.DisplayName,
                        Value = SelectedItem.Metric.UnquotedValue,
                        Parent = parent
                    };
                }
                else
                {
                    itemToCache = new FolderSearchItem()
                    {
                        TabTitle = tabTitle,
                        MetricTreeName = DisplayName,
                        FolderName = SelectedItem.DisplayName,
                        Depth = SelectedItem.Depth
                    };
                }
            }
            return itemToCache;
        }

        public void Select(ContentCache.CacheItemBase itemToSelect)
        {
            // The folder to look for comes from the metric's Parent if a metric was given,
            // otherwise from the item itself.
            MetricSearchItem msi = itemToSelect as MetricSearchItem;
            FolderSearchItem fsi = null;
            if(msi != null)
            {
                fsi = msi.Parent;
            }
            else
            {
                fsi = itemToSelect as FolderSearchItem;
            }
            if (fsi != null)
            {
                // Only items that have Children are searched, and the loop stops at the first
                // folder that selects something.
                foreach (var item in Items)
                {
                    if (item.Children != null && SelectFolderRecursive(item, fsi, msi))
                    {
                        return;
                    }
                }
            }
            else if(msi != null)
            {
                // The loop does not stop on a match, so if several top-level items share the id,
                // the last one ends up selected.
                foreach(var item in Items)
                {
                    if(item.HasMetric && item.Metric.Id == msi.Id)
                    {
                        SetSelectedItem(item);
                    }
                }
            }
        }

        /// <summary>
        /// Depth-guided search: a branch deeper than the target is pruned, an item at the target
        /// depth is matched by name, and a shallower item is searched through its children. For
        /// example, for a target at depth 2, a depth-0 root passes to its depth-1 children, and
        /// their depth-2 children are compared by name.
        /// </summary>
        private bool SelectFolderRecursive(IMetricTreeItemViewModel folderItem, FolderSearchItem folderToSelect, MetricSearchItem metricToSelect)
        {
            if (folderItem.Depth > folderToSelect.Depth)
            {
                return false;
            }
            // If the folder name matches but the metric is not among its children, control falls
            // through. The depth is not less than the target, so false is returned and the search
            // moves on to the next sibling.
            if (folderItem.Depth == folderToSelect.Depth && folderItem.DisplayName == folderToSelect.FolderName)
            {
                if (metricToSelect != null)
                {
                    foreach (var childItem in folderItem.Children)
                    {
                        if (childItem.HasMetric && childItem.Metric.Id == metricToSelect.Id)
                        {
                            SetSelectedItem(childItem);
                            folderItem.IsExpanded = true; // make sure the parent is still expanded
                            return true;
                        }
                    }
                }
                else
                {
                    SetSelectedItem(folderItem);
                    return true;
                }
            }
            if (folderItem.Depth < folderToSelect.Depth)
            {
                // Only children that have Children are visited, since metric leaves cannot hold
                // the target folder.
                foreach (var childItem in folderItem.Children)
                {
                    if (childItem.Children != null && SelectFolderRecursive(childItem, folderToSelect, metricToSelect))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Clears the flag on the old item first so that only one item has IsSelected set. The new
        /// item's flag is set after the change event has already fired.
        /// </summary>
        private void SetSelectedItem(IMetricTreeItemViewModel i)
        {
            if (SelectedItem != null)
            {
                SelectedItem.IsSelected = false;
            }
            SelectedItem = i;
            i.IsSelected = true;
        }

        private void RaiseSelectedItemChanged()
        {
            // The check skips the call when there are no subscribers, because the delegate is null
            // in that case.
            if(SelectedItemChanged != null)
            {
                SelectedItemChanged(SelectedItem);
            }
        }

    }
}
