/*
 * Groups the child link rows that come from one link source and keeps group-level state in step
 * with them. The constructor builds a ChildLinkViewModel for every child record and subscribes to
 * each row's PropertyChanged; rows added or removed later are hooked and unhooked through the
 * collection's CollectionChanged event. Row changes to check, expand and scenario state are
 * relayed as ParentLinkIsChecked, ParentLinkIsExpanded and SelectedParentLinkScenario, and the
 * check and scenario setters push values back down to every row. Selecting the thumbnail moves the
 * document to the first link's slide through the adapter and announces it over PubSub.
 */
using FENDALIO.Interfaces;
using FENDALIO.Utilities.Helper;
using MITEZA.LinkingUi;
using MITEZA.LinkingUi.Shared;
using MITEZA.Localization;
using MITEZA.OfficeUi;
using MITEZA.OfficeUi.Commands;
using MITEZA.PubSub;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Media.Imaging;

namespace MITEZA.LinkingUi.ViewBy
{
	public class ParentLinkViewModel : NotifyPropertyChanged, IDisposable, ICloneable
	{
		#region Declarations
		/// <summary>
		/// Scenario Id standing for rows that disagree; the group getter looks it up when rows
		/// differ, and the setter refuses to push it down.
		/// </summary>
		readonly string defaultParentLinkScenarioId = "-1";
		private bool _parentLinkIsExpanded;
		private ObservableCollection<ChildLinkViewModel> _parentLinkInfo;
		private List<ScenarioDataModel> _parentLinkScenarios;
		private bool _parentLinkScenariosEnabled;
		private bool _ParentLinkScenariosActive;
		private bool _isSelected;
		#endregion

		#region Constructor
		public ParentLinkViewModel(ApiLinkSourceModel parentLink, FENDALIO.Interfaces.ILinkingAdapter adapter, OfficeApplicationType appType, PubSubManager pubSub)
		{
			// ParentLinkModelInfo and Adapter must be set before InitializeChildLinkViewModel
			// runs, because it reads both.
			Adapter = adapter;
			AppType = appType;
			ParentLinkModelInfo = parentLink;
			this.PubSub = pubSub;

			// Thumbnails are loaded for every host except Excel, so ThumbNail stays null there.
			if (AppType != OfficeApplicationType.Excel)
				ThumbNail = TempFileManager.GetBitmapImageForWPF(parentLink.ThumbnailImage);

			// Create a view model version of the child links
			ParentLinkInfo = InitializeChildLinkViewModel();
			ParentLinkScenarios = InitializeParentLinkScenarioData(parentLink.CurrentScenario, parentLink.ScenariosInSource);
			ParentLinkScenariosEnabled = parentLink.ScenariosEnabled;
			ParentLinkScenariosActive = parentLink.IsParentLinkScenariosActive;
			// Subscribed after the initial rows exist, so building them raises no collection
			// events; those rows were hooked directly in InitializeChildLinkViewModel.
			ParentLinkInfo.CollectionChanged += ChildLink_CollectionChanged;
		}

		public object Clone()
		{
			// The new view model's constructor builds fresh children, which are then swapped for
			// clones inside the same collection, so ChildLink_CollectionChanged unhooks the
			// constructed children and hooks the cloned ones. Setting ParentLinkIsChecked here
			// also writes that value onto each constructed child.
			ParentLinkViewModel clone = new ParentLinkViewModel(ParentLinkModelInfo, Adapter, AppType, this.PubSub)
			{
				ParentLinkIsChecked = this.ParentLinkIsChecked,
				ParentLinkIsExpanded = this.ParentLinkIsExpanded
			};
			// Rows are removed one at a time rather than with Clear, because Clear raises a Reset
			// event with no OldItems and the constructed rows would keep their handlers.
			while (clone.ParentLinkInfo.Count > 0)
				clone.ParentLinkInfo.RemoveAt(0);
			foreach (ChildLinkViewModel clonedChild in CloneChildLinks())
				clone.ParentLinkInfo.Add(clonedChild);
			return clone;
		}

		/// <summary>
		/// Returns clones in an unhooked collection; their PropertyChanged events reach a group
		/// only once they are added to its ParentLinkInfo.
		/// </summary>
		public ObservableCollection<ChildLinkViewModel> CloneChildLinks()
		{
			ObservableCollection<ChildLinkViewModel> clonedCollection = new ObservableCollection<ChildLinkViewModel>();
			foreach(ChildLinkViewModel child in ParentLinkInfo)
			{
				ChildLinkViewModel clonedChild = (ChildLinkViewModel)child.Clone();
				clonedCollection.Add(clonedChild);
			}

			return clonedCollection;
		}

		protected OfficeApplicationType AppType { get; private set; }

		#region InitializeChildLinkViewModel
		public ObservableCollection<ChildLinkViewModel> InitializeChildLinkViewModel()
		{
			ObservableCollection<ChildLinkViewModel> coll = new ObservableCollection<ChildLinkViewModel>();
			// One row per record in LinksInSource, each starting unchecked and collapsed.
			foreach (ApiLimSummaryRowModel childLink in ParentLinkModelInfo.LinksInSource)
			{
				ChildLinkViewModel link = new ChildLinkViewModel(childLink, Adapter)
				{
					ChildLinkIsChecked = false,
					ChildLinkIsExpanded = false
				};
				link.PropertyChanged += ChildLink_PropertyChanged;
				coll.Add(link);
			}
			return coll;
		}
		/// <summary>
		/// Copies the source's scenario list into a new list so later reassignment of
		/// ParentLinkScenarios does not touch the model's list object.
		/// </summary>
		private List<ScenarioDataModel> InitializeParentLinkScenarioData(string selectedScenario, List<ScenarioDataModel> scenarios)
		{

			List<ScenarioDataModel> newScenarios = new List<ScenarioDataModel>();
			foreach (ScenarioDataModel scenario in scenarios)
			{
				newScenarios.Add(scenario);
			}
			return newScenarios;
		}

		/// <summary>
		/// Carries check and expand state over from an earlier group by matching rows on
		/// ChildLinkInfo.Id; rows with no match keep their current values. Each lookup scans the
		/// earlier group, so the work grows as rows times earlier rows.
		/// </summary>
		public void RefreshChildLinks(ParentLinkViewModel previousLinks)
		{
			foreach (ChildLinkViewModel child in ParentLinkInfo)
			{
				ChildLinkViewModel matchingChildLink = FindChildLink(previousLinks, child.ChildLinkInfo.Id);

				if (matchingChildLink != null)
				{
					child.ChildLinkIsChecked = matchingChildLink.ChildLinkIsChecked;
					child.ChildLinkIsExpanded = matchingChildLink.ChildLinkIsExpanded;
				}
			}
		}

		/// <summary>
		/// Returns the first row with the Id, or null.
		/// </summary>
		private ChildLinkViewModel FindChildLink(ParentLinkViewModel links, string id)
		{
			foreach (ChildLinkViewModel child in links.ParentLinkInfo)
			{
				if (child.ChildLinkInfo.Id == id)
					return child;
			}
			return null;
		}

		#endregion

		#region ChildLink Event Handler
		/// <summary>
		/// A Replace event supplies both lists, so the incoming row is hooked and the outgoing one
		/// unhooked.
		/// </summary>
		private void ChildLink_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			IList newItems = e.NewItems;       // Will be null if the collection doesn't change
			IList oldItems = e.OldItems;

			if (newItems != null)
			{
				RegisterEventHandlerForNewItemsAndUpdateModel(newItems);
			}

			if (oldItems != null)
			{
				DeregisterEventHandlersForRemovedItemsAndUpdateModel(oldItems);
			}
		}

		private void RegisterEventHandlerForNewItemsAndUpdateModel(IList changedChildLinks)
		{
			foreach (var item in changedChildLinks)
			{
				ChildLinkViewModel changedChildLink = item as ChildLinkViewModel;
				if (changedChildLink != null)
				{
					changedChildLink.PropertyChanged += ChildLink_PropertyChanged;
				}
			}
		}

		private void DeregisterEventHandlersForRemovedItemsAndUpdateModel(IList oldChildLinks)
		{
			foreach (var item in oldChildLinks)
			{
				ChildLinkViewModel expOldDataViewModel = item as ChildLinkViewModel;
				if (expOldDataViewModel != null)
				{
					expOldDataViewModel.PropertyChanged -= ChildLink_PropertyChanged;
				}
			}
		}

		/// <summary>
		/// Translates row property names into the group properties that depend on them so bindings
		/// on the group refresh; other names are ignored.
		/// </summary>
		private void ChildLink_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "ChildLinkIsChecked")
			{
				OnPropertyChanged("ParentLinkIsChecked");
			}

			if (e.PropertyName == "ChildLinkIsExpanded")
			{
				OnPropertyChanged("ParentLinkIsExpanded");
			}

			if (e.PropertyName == "SelectedLinkScenario")
			{
				OnPropertyChanged("SelectedParentLinkScenario");
			}
		}
		#endregion

		#endregion

		#region Properties

		#region ParentLinkModelInfo
		// Represents a parent Link. 
		public ApiLinkSourceModel ParentLinkModelInfo { get; set; }

		public FENDALIO.Interfaces.ILinkingAdapter Adapter { get; set; }

		public PubSubManager PubSub { get; private set; }

		#region ParentLinkIsChecked
		public bool ParentLinkIsChecked
		{
			get
			{
				// True only when every row is checked, and an empty group counts as checked.
				// Example: three rows with two checked returns false.
				bool allChecked = true;
				foreach (ChildLinkViewModel child in ParentLinkInfo)
				{
					if (!child.ChildLinkIsChecked)
					{
						allChecked = false;
						break;
					}
				}
				return allChecked;
			}
			set
			{
				// Each row raises ChildLinkIsChecked, which ChildLink_PropertyChanged relays, so
				// bindings see one ParentLinkIsChecked notification per row plus the final one.
				foreach (ChildLinkViewModel child in ParentLinkInfo)
				{
					child.ChildLinkIsChecked = value;
				}
				OnPropertyChanged("ParentLinkIsChecked");
			}
		}
		#endregion

		#region ParentLinkIsExpanded
		public bool ParentLinkIsExpanded
		{
			get { return _parentLinkIsExpanded; }
			set
			{
				_parentLinkIsExpanded = value;
				OnPropertyChanged("ParentLinkIsExpanded");
				// IsExpanded is raised alongside for bindings that use that name.
				OnPropertyChanged("IsExpanded");
			}
		}
		#endregion

		#region ParentLinkInfo
		public ObservableCollection<ChildLinkViewModel> ParentLinkInfo
		{
			get { return _parentLinkInfo; }
			set
			{
				_parentLinkInfo = value;
				OnPropertyChanged("ParentLinkInfo");
			}
		}
		#endregion

		public ScenarioDataModel SelectedParentLinkScenario
		{
			get
			{
				// Reads the first row, so the group must hold at least one row. Example: rows on
				// scenarios "2", "2", "4" differ, so the "-1" entry of ParentLinkScenarios is
				// returned, or null if the list has none; rows all on "2" return the group's "2"
				// entry.
				string selectedScenario = ParentLinkInfo[0].SelectedLinkScenario.Id;

				// Iterate through all child links to ensure they are equal..

				//  All of the Child Links must have the same selected scenario.

				foreach (ChildLinkViewModel child in ParentLinkInfo)
				{
					if (selectedScenario != child.SelectedLinkScenario.Id)
					{
						return GetScenarioModel(defaultParentLinkScenarioId);
					}
				}
				return GetScenarioModel(selectedScenario);
			}
			set { 
				// Null and the "-1" scenario are not pushed down. Each row looks the Id up in its
				// own list, and a row without it gets null, which its setter ignores, so that row
				// keeps its scenario; every row that does change also calls the adapter.
				if(value != null && value.Id != defaultParentLinkScenarioId)
				{
					foreach (ChildLinkViewModel child in ParentLinkInfo)
					{
						child.SelectedLinkScenario = child.GetScenarioModel(value.Id);
					}
				}
				OnPropertyChanged("SelectedParentLinkScenario");
			}

		}

		public List<ScenarioDataModel> ParentLinkScenarios
		{
			get { return _parentLinkScenarios; }
			set
			{
				_parentLinkScenarios = value;
				OnPropertyChanged("ParentLinkScenarios");
			}
		}

		public bool ParentLinkScenariosEnabled
		{
			get { return _parentLinkScenariosEnabled; }
			set
			{
				_parentLinkScenariosEnabled = value;
				OnPropertyChanged("ParentLinkScenariosEnabled");
			}
		}

		public bool ParentLinkScenariosActive
		{
			get { return _ParentLinkScenariosActive; }
			set
			{
				_ParentLinkScenariosActive = value;
				OnPropertyChanged("ParentLinkScenariosActive");
			}
		}



		/// <summary>
		/// Returns the first scenario in ParentLinkScenarios with the Id, or null.
		/// </summary>
		public ScenarioDataModel GetScenarioModel(string id)
		{
			foreach (ScenarioDataModel scenario in ParentLinkScenarios)
			{
				if (scenario.Id == id)
					return scenario;
			}
			return null;
		}

		#endregion

		public string LocationLinkDetailsHeader
		{
			get
			{
				// Names over 95 characters are cut to 94 plus "...", so a 120-character name
				// becomes 97 characters.
				string sourceName = ParentLinkModelInfo.SourceName.ToUpper();
				if (sourceName.Length > 95)
					sourceName = sourceName.Substring(0, 94) + "...";
				// The count comes from the model's LinkCount, not from ParentLinkInfo; values of 0
				// and 1 both take the singular word.
				int linkCount = ParentLinkModelInfo.LinkCount;
				string plural = "";
				if (linkCount > 1)
					plural = ResourceStrings.Linking_Links;
				else
					plural = ResourceStrings.Linking_Link;

				return sourceName + "  |  " + linkCount + " " + plural;
			}
		}

		public string SourceLinkDetailsHeader
		{
			get
			{
				// Drops any directory part and keeps the name's case and length.
				string sourceFile = Path.GetFileName(ParentLinkModelInfo.SourceName);
				int linkCount = ParentLinkModelInfo.LinkCount;
				string plural = "";
				if (linkCount > 1)
					plural = ResourceStrings.Linking_Links;
				else
					plural = ResourceStrings.Linking_Link;

				return sourceFile + "  |  " + linkCount + " " + plural;
			}
		}

		public BitmapImage ThumbNail { get; set; }

		public string ThumbIndex
		{
			get { return string.Format("{0}", ParentLinkModelInfo.ThumbnailIndex); }
		}

		public string ThumbFooter
		{
			get
			{
				string plural;
				int linkCount = ParentLinkModelInfo.LinkCount;

				if (linkCount > 1)
					plural = linkCount.ToString() + " " + ResourceStrings.Linking_Links;
				else
					plural = linkCount.ToString() + " " + ResourceStrings.Linking_Link;

				return plural;
			}
		}

		public int Index
		{
			// ThumbnailIndex is treated as 1-based, so 1 gives 0.
			get { return ParentLinkModelInfo.ThumbnailIndex - 1; }
		}

		public bool IsSelected
		{
			get { return _isSelected; }
			set
			{
				_isSelected = value;
				// Only selecting navigates; deselecting just raises the notifications below.
				if (value)
				{
					string firstChildLinkId = null;
					// Go to the slide that holds the first link of this thumbnail.
					if (ParentLinkModelInfo.LinksInSource.Count > 0) // we shouldn't have slides w/o at least one link but just in case.
					{
						firstChildLinkId = ParentLinkModelInfo.LinksInSource.First().Id;
						Adapter.GoToSlideById(firstChildLinkId);
						// Set focus to the Office Form.
						PubSub.Notify(FENDALIO.Interfaces.PubSubEvents.General.FocusOfficeForm, this, null);
					}

					// Sent even when there are no links, and then it carries a null Id.
					PubSub.Notify("LIM:SlideSelected", this, new MITEZA.PubSub.Message(firstChildLinkId));

				}
				OnPropertyChanged("IsSelected");
				// ThumbBorderColor and ThumbBorderThickness are raised so their bindings
				// re-evaluate for the new selection.
				OnPropertyChanged("ThumbBorderColor");
				OnPropertyChanged("ThumbBorderThickness");

			}
		}

		internal void ThumbNailSelected(bool isSelected)
		{
			IsSelected = isSelected;
		}

		#endregion
		#region Destructors
		public void Dispose()
		{
			// The null check makes a second Dispose skip the rows.
			if (ParentLinkInfo != null)
			{
				this.DisposeChildLinkViewModels();
				// Unhooked after the Clear in DisposeChildLinkViewModels; that Clear raises a
				// Reset with no item lists, so the handler does nothing for it.
				ParentLinkInfo.CollectionChanged -= ChildLink_CollectionChanged;
				ParentLinkInfo = null;
			}
			this.ParentLinkModelInfo = null;
		}

		/// <summary>
		/// Disposes every row, then empties the collection.
		/// </summary>
		public void DisposeChildLinkViewModels()
		{
			foreach (ChildLinkViewModel child in ParentLinkInfo)
			{
				child.Dispose();
			}

			this.ParentLinkInfo.Clear();
		}

		#endregion

	}
}
