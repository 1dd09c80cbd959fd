using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using LanbeLio.OfficeFormulas.Builder.Models.MetricTree;
using LanbeLio.OfficeFormulas.Metrics;
using Microsoft.Practices.Prism.ViewModel;

namespace LanbeLio.OfficeFormulas.Builder.ViewModels
{
	/// <summary>
	/// This view model is bound directly to the underlying MetricTreeItem in order to provide easy and direct
	/// UI bindings (i.e. a layer of abstraction between the UI and model layer).
	/// </summary>
	public class MetricTreeItemViewModel : NotificationObject, IMetricTreeItemViewModel
	{
		private MetricTreeItem _underlyingItem;
		private MetricTreeProvider _treeProvider;
		private MetricProvider _metricProvider;
		private MetricTreeItemViewModel _parent;
		private ReadOnlyCollection<IMetricTreeItemViewModel> _children;
		private bool _childrenInitialized;
		private bool _isSelected;
		private bool _isExpanded;
		private Metric _metric;
		private bool _isMetricInitialized;
		private ItemDisplay _displayInfo;

		/// <summary>
		/// Initializes a new instance of the <see cref="MetricTreeItemViewModel"/> class.
		/// </summary>
		/// <param name="underlyingItem">The underlying model for this view model.</param>
		/// <param name="treeProvider">The tree provider.</param>
		/// <param name="metricProvider">The metric provider for populating metric.</param>
		public MetricTreeItemViewModel(MetricTreeItem underlyingItem, MetricTreeProvider treeProvider, MetricProvider metricProvider)
			: this(underlyingItem, null, treeProvider, metricProvider)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MetricTreeItemViewModel"/> class.
		/// </summary>
		/// <param name="underlyingItem">The underlying model this view model is built from.</param>
		/// <param name="parent">The parent view model.</param>
		/// <param name="treeProvider">The tree provider.</param>
		/// <param name="metricProvider">The metric provider.</param>
		private MetricTreeItemViewModel(MetricTreeItem underlyingItem, MetricTreeItemViewModel parent, MetricTreeProvider treeProvider, MetricProvider metricProvider)
		{
			_underlyingItem = underlyingItem;
			_parent = parent;
			_treeProvider = treeProvider;
			_metricProvider = metricProvider;
		}

		/// <summary>
		/// Gets the display name.
		/// </summary>
		/// <value>
		/// Friendly name to display for this entry.
		/// </value>
		public string DisplayName
		{
			get
			{
				if (_displayInfo == null)
				{
					// Shared with Description; the display info is read from the tree provider
					// once and then reused for both.
					_displayInfo = _treeProvider.DisplayItems[_underlyingItem.ItemDisplayId];
				}

				return _displayInfo.DisplayName;
			}
		}

		/// <summary>
		/// Gets the description.
		/// </summary>
		/// <value>
		/// The description.
		/// </value>
		public string Description
		{
			get
			{
				if (_displayInfo == null)
				{
					_displayInfo = _treeProvider.DisplayItems[_underlyingItem.ItemDisplayId];
				}

				return _displayInfo.Description;
			}
		}

		/// <summary>
		/// Gets a value indicating whether has metric.
		/// </summary>
		/// <value>
		///   <c>true</c> if [has metric]; otherwise, <c>false</c>.
		/// </value>
		public bool HasMetric
		{
			get { return Metric != null; }
		}

		/// <summary>
		/// Gets the metric.
		/// </summary>
		/// <value>
		/// The metric
		/// </value>
		public Metric Metric
		{
			get
			{
				if (!_isMetricInitialized)
				{
					// Only MetricItem nodes carry a metric, so other nodes return null and
					// HasMetric is false; the flag stops this check from being repeated.
					var metricItem = _underlyingItem as MetricItem;
					if (metricItem != null)
					{
						_metric = _metricProvider.Items[metricItem.MetricId];
					}

					_isMetricInitialized = true;
				}

				return _metric;
			}
		}

		/// <summary>
		/// Gets the parent.
		/// </summary>
		/// <value>
		/// The parent
		/// </value>
		public IMetricTreeItemViewModel Parent
		{
			get { return _parent; }
		}

		/// <summary>
		/// Gets the 0 - based depth of this view model.
		/// </summary>
		/// <value>
		/// The depth.
		/// </value>
		public int Depth
		{
			get { return _underlyingItem.Depth; }
		}

		/// <summary>
		/// Gets the children.  The children are lazily constructed since we represent
		/// a tree and trees can be infinite in size.
		/// </summary>
		/// <value>
		/// The children.
		/// </value>
		public ReadOnlyCollection<IMetricTreeItemViewModel> Children
		{
			get
			{
				if (!_childrenInitialized)
				{
					// Only FolderItem nodes have children; any other node returns null instead of
					// an empty collection.
					var folderItem = _underlyingItem as FolderItem;
					if (folderItem != null)
					{
						_children = new ReadOnlyCollection<IMetricTreeItemViewModel>(
								folderItem.Children.Select(child => new MetricTreeItemViewModel(child, this, _treeProvider, _metricProvider)).ToList<IMetricTreeItemViewModel>());
					}

					_childrenInitialized = true;
				}

				return _children;
			}
		}
		/// <summary>
		/// Gets or sets a value indicating whether this instance is selected.
		/// </summary>
		/// <value>
		///   <c>true</c> if this instance is selected; otherwise, <c>false</c>.
		/// </value>
		public bool IsSelected
		{
			get { return _isSelected; }
			set
			{
				if (_isSelected != value)
				{
					_isSelected = value;
					RaisePropertyChanged(() => IsSelected);
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether this instance is expanded.
		/// </summary>
		/// <value>
		///   <c>true</c> if this instance is expanded; otherwise, <c>false</c>.
		/// </value>
		public bool IsExpanded
		{
			get { return _isExpanded; }
			set
			{
				if (_isExpanded != value)
				{
					_isExpanded = value;
					RaisePropertyChanged(() => IsExpanded);

					//Expand parent when expanding child
					if (_isExpanded && Parent != null)
					{
						Parent.IsExpanded = true;
					}
				}
			}
		}
	}
}
