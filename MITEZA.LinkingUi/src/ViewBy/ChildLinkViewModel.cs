/*
 * Wraps one child link record as a bindable row for the linking view. It exposes formatted source
 * text and a type glyph read from ChildLinkInfo, an editable display name, and a scenario picker.
 * Renames go through BeginEditCommand, CommitEditCommand and CancelEditCommand, which share a
 * backup of the name, and only a commit sends the new name to the linking adapter. Picking a
 * different scenario sends its Id to the adapter at once, while the scenario matched at
 * construction is stored without an adapter call.
 */
using FENDALIO.Interfaces;
using MITEZA.LinkingUi;
using MITEZA.LinkingUi.Shared;
using MITEZA.Localization;
using MITEZA.OfficeUi;
using MITEZA.OfficeUi.Commands;
using MITEZA.PubSub;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;

namespace MITEZA.LinkingUi.ViewBy
{
	public class ChildLinkViewModel : NotifyPropertyChanged, IDisposable, ICloneable
	{
		#region Declarations
		/// <summary>
		/// Id looked up when no scenario was matched at construction; if no scenario carries this
		/// Id, SelectedLinkScenario returns null.
		/// </summary>
		private readonly string defaultChildLinkScenarioId = "0";
		/// <summary>
		/// Name restored by CancelEdit; BeginEdit refreshes it, so a cancel returns to the name
		/// shown when editing started.
		/// </summary>
		private string _backupDisplayName = null;
		private FENDALIO.Interfaces.ILinkingAdapter _adapter = null;
		private bool _isChecked;
		private bool _childLinkIsExpanded;
		private bool _ChildlinkScenarioEnabled;
		private ApiLimSummaryRowModel _childLinkInfo;
		private string _displayName;
		private bool _isEditing;
		private ScenarioDataModel _selectedLinkScenario;
		private List<ScenarioDataModel> _linkScenarios;
		#endregion

		#region Constructor
		public ChildLinkViewModel(ApiLimSummaryRowModel childLink, FENDALIO.Interfaces.ILinkingAdapter adapter)
		{
			ChildLinkInfo = childLink;
			_adapter = adapter;
			IsEditing = false;
			DisplayName = childLink.DisplayName;
			ChildlinkScenarioEnabled = childLink.IsChildlinkScenarioEnabled;
			// InitializeLinkScenarioData writes _selectedLinkScenario directly rather than through
			// SelectedLinkScenario, so the adapter is not told about the starting scenario.
			LinkScenarios = InitializeLinkScenarioData(childLink.CurrentScenario, childLink.ScenarioList);


			BeginEditCommand = new RelayCommand<object>(BeginEdit);
			CommitEditCommand = new RelayCommand<object>(CommitEdit);
			CancelEditCommand = new RelayCommand<object>(CancelEdit);

			_backupDisplayName = DisplayName;
		}

		/// <summary>
		/// Copies only check and expand state; the display name, scenario list and selected
		/// scenario are rebuilt from ChildLinkInfo rather than taken from this instance's
		/// properties, and the adapter instance is shared.
		/// </summary>
		public object Clone()
		{
			return new ChildLinkViewModel(ChildLinkInfo, _adapter)
			{
				ChildLinkIsChecked = this.ChildLinkIsChecked,
				ChildLinkIsExpanded = this.ChildLinkIsExpanded
			};
		}

		/// <summary>
		/// Copies the scenarios into a new list and records the one whose Id equals
		/// selectedScenario; if several match, the last one wins, and if none does the field is
		/// left unset. Example: Ids "0", "3", "5" with selectedScenario "3" selects the second
		/// entry.
		/// </summary>
		private List<ScenarioDataModel> InitializeLinkScenarioData(string selectedScenario, List<ScenarioDataModel> scenarios)
		{
			List<ScenarioDataModel> newScenarios = new List<ScenarioDataModel>();

			foreach(ScenarioDataModel scenario in scenarios)
			{
				if (scenario.Id == selectedScenario)
				{
					_selectedLinkScenario = scenario;
				}
				newScenarios.Add(scenario);
			}
			return newScenarios;
		}
		#endregion

		#region Properties

		#region ChildLinkIsChecked
		public bool ChildLinkIsChecked
		{
			get { return _isChecked; }
			set
			{
				_isChecked = value;
				OnPropertyChanged("ChildLinkIsChecked");
			}
		}
		#endregion

		#region ChildLinkIsExpanded
		public bool ChildLinkIsExpanded
		{
			get { return _childLinkIsExpanded; }
			set
			{
				_childLinkIsExpanded = value;
				OnPropertyChanged("ChildLinkIsExpanded");
			}
		}
		#endregion
		#region IsChildlinkScenarioEnabled
		public bool ChildlinkScenarioEnabled
		{
			get { return _ChildlinkScenarioEnabled; }
			set
			{
				_ChildlinkScenarioEnabled = value;
				OnPropertyChanged("ChildlinkScenarioEnabled");
			}
		}
		#endregion
		#region ChildLinkInfo
		public ApiLimSummaryRowModel ChildLinkInfo
		{
			get { return _childLinkInfo; }
			set
			{
				_childLinkInfo = value;
				OnPropertyChanged("ChildLinkInfo");
			}
		}
		#endregion

		public string DestinationTypeIcon
		{
			get
			{
				return this.GetDestinationTypeIcon();
			}
		}

		public string SourceFileFormatted
		{
			get
			{
			   // Example: file "Book.xlsx", sheet "Data" and address "A1:B4" give "Book.xlsx |
			   // Data A1:B4".
			   return ChildLinkInfo.SourceFile + " | " + ChildLinkInfo.Sheet + " " + ChildLinkInfo.SourceAddress;
			}
		}

		public string SourceObjectFormatted
		{
			get
			{
				return ChildLinkInfo.Sheet + "!" + ChildLinkInfo.SourceAddress;
			}
		}
		public string LastUpdated
		{
			get
			{
				return ResourceStrings.Linking_LastUpdated + " " + ChildLinkInfo.LastUpdated;
			}
		}

		public string FullSourceFile
		{
			get
			{
				return ResourceStrings.Linking_Path + " " + ChildLinkInfo.SourceFullFileName;
			}
		}
		#region DisplayName
		public string DisplayName
		{
			get { return _displayName; }
			set
			{
				// Equal values raise no notification, so CancelEdit restoring an unchanged name
				// stays silent.
				if (_displayName != value)
				{
					_displayName = value;
					OnPropertyChanged("DisplayName");
				}
			}
		}
		#endregion

		#region IsEditing
		public bool IsEditing
		{
			get { return _isEditing; }
			set
			{
				if (_isEditing != value)
				{
					_isEditing = value;
					OnPropertyChanged("IsEditing");
				}
			}
		}
		#endregion

		#region SelectedLinkScenario
		public ScenarioDataModel SelectedLinkScenario
		{
			get
			{
				if (_selectedLinkScenario == null)
					return GetScenarioModel(defaultChildLinkScenarioId);
				else
					return _selectedLinkScenario;
			}
			set
			{
				// Null and the already selected instance are ignored, so repeated binding writes
				// do not reach the adapter; the test is by reference, so a different object with
				// the same Id still counts as a change.
				if (value != null && !object.ReferenceEquals(_selectedLinkScenario,value))
				{
					_selectedLinkScenario = value;
					_adapter.UpdateScenarioInformation(ChildLinkInfo.Id, value.Id);
					OnPropertyChanged("SelectedLinkScenario");
				}
			}
		}

		#endregion

		#region LinkScenarios
		public List<ScenarioDataModel> LinkScenarios
		{
			get { return _linkScenarios; }
			set
			{
				_linkScenarios = value;
				OnPropertyChanged("LinkScenarios");
			}
		}

		/// <summary>
		/// Linear search returning the first scenario with the given Id, or null if none has it.
		/// </summary>
		public ScenarioDataModel GetScenarioModel(string id)
		{
			foreach(ScenarioDataModel scenario in LinkScenarios)
			{
				if (scenario.Id == id)
					return scenario;
			}
			return null;
		}
		#endregion

		#region Commands
		public ICommand BeginEditCommand { get; set; }
		public ICommand CommitEditCommand { get; set; }
		public ICommand CancelEditCommand { get; set; }
		public ICommand UpdateScenarioCommand { get; set; }
		#endregion

		#endregion

		#region Private

		private string GetDestinationTypeIcon()
		{
			string icon = "";
			// Any DestinationType not listed, including null, falls through to the default glyph.
			switch (ChildLinkInfo.DestinationType)
			{
				case "Picture":
					icon = "\uf03e";
					break;
				case "Chart":
					icon = "\uf080";
					break;
				case "Text":
					icon = "\uf031";
					break;
				case "WordTable":
				case "PowerPointTable":
					icon = "\uf0ce";
					break;
				default:
					icon = "\uf128";
					break;
			}

			return icon;
		}

		#endregion

		#region Methods

		private void BeginEdit(object obj)
		{
			_backupDisplayName = DisplayName;
			IsEditing = true;
		}

		private void CommitEdit(object obj)
		{
			if (string.IsNullOrWhiteSpace(DisplayName))
			{
				// Do Not allow empty names.
				CancelEdit(null);
			}
			else
			{
				// Only a non-blank name reaches the adapter; a blank one is rolled back to the
				// backup through CancelEdit instead.
				_adapter.UpdateLinkInfoDisplayName(ChildLinkInfo.Id, DisplayName);
			}
			IsEditing = false;
		}

		private void CancelEdit(object obj)
		{
			DisplayName = _backupDisplayName;
			IsEditing = false;
		}

		#endregion

		/// <summary>
		/// Releases only the row reference, which raises a ChildLinkInfo change notification; the
		/// adapter is left alone.
		/// </summary>
		public void Dispose()
		{
			ChildLinkInfo = null;
		}
	}
}
