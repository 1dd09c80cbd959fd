using System;
using System.Linq.Expressions;
using System.Windows.Input;
using LanbeLio.OfficeFormula.UI.Windows.Behaviors;
using LanbeLio.OfficeFormula.UI.Windows.Sticky;
using LanbeLio.OfficeFormulas.Builder.Models;
using LanbeLio.OfficeFormulas.Builder.Services;
using LanbeLio.OfficeFormulas.Builder.ViewModels.ParametersViewModels;
using LanbeLio.OfficeFormulas.Parameters;
using FENDALIO.OfficeWrappers;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.ServiceLocation;
using MITEZA.OfficeUi;

namespace LanbeLio.OfficeFormulas.Builder.ViewModels
{

	/// <summary>
	///  The IdentifierViewModel is for interacting with the IdentifierView
	/// </summary>
	public class IdentifierViewModel : NotifyPropertyChanged, IIdentifierViewModel
	{
		private string _identifier = string.Empty;
		private DelegateCommand _identifierLookupCommand;
		private DelegateCommand<ParameterValueType?> _setValueTypeCommand;
		private IdentifierLookupId _idLookupFormId;
		private ICellReference _cellReference;
		private IParameter _selectedValue;
		private ParameterValueType _selectedValueType;
		private FormPropertyCollection _formProperties;

		/// <summary>
		/// The default constructor
		/// </summary>
		public IdentifierViewModel(FormPropertyCollection formProperties)
		{
			_formProperties = formProperties;
			_selectedValue = new Parameter();
			SetSavedValueTypeOrDefault();
		}

		/// <summary>
		/// Sets or Gets the Identifier
		/// </summary>
		public string Identifier
		{
			get { return _identifier; }
			set
			{
				_identifier = value;
				// Typing an identifier switches the mode back to General, so the quoted text
				// becomes the output even if a cell reference was held before.
				ValueType = ParameterValueType.General;
				RaisePropertyChanged(() => Identifier);
				OnSelectedValueChanged();
			}
		}

		/// <summary>
		/// Sets or gets the Cell Reference
		/// </summary>
		public ICellReference CellReference
		{
			get { return _cellReference; }
			set
			{
				_cellReference = value;
				// Assigning a reference switches to Reference mode; ValueType raises its own
				// change only when the mode actually differs, so OnSelectedValueChanged still runs
				// below.
				ValueType = ParameterValueType.Reference;
				RaisePropertyChanged(() => CellReference);
				OnSelectedValueChanged();
			}
		}

		/// <summary>
		/// Returns the parameter id.
		/// </summary>
		public int ParameterId
		{
			get { return 1; }
		}

		/// <summary>
		/// The output of this view. This is either the identifier (if there is one) or the cell reference if there is not.
		/// </summary>
		/// <value>
		/// The value.
		/// </value>
		public IParameter Value
		{
			get { return _selectedValue; }
		}

		/// <summary>
		/// Sets or gets the type of value (either identifier or cell reference).
		/// </summary>
		public ParameterValueType ValueType
		{
			get { return _selectedValueType; }
			set
			{
				// The guard keeps the saved form property from being rewritten, and Value from
				// being rebuilt, when the type is set to the value it already has.
				if (_selectedValueType != value)
				{
					_selectedValueType = value;
					// Persisted as the enum name, so SetSavedValueTypeOrDefault can parse it back
					// when the next instance is built.
					_formProperties.SetProperty("CellOrIdentifier", _selectedValueType.ToString());
					RaisePropertyChanged(() => ValueType);
					OnSelectedValueChanged();
				}
			}
		}

		/// <summary>
		/// The set or gets the form id to use for lookups.
		/// </summary>
		public IdentifierLookupId LookupFormId
		{
			get { return _idLookupFormId; }
			set
			{
				if (_idLookupFormId != value)
				{
					_idLookupFormId = value;
					RaisePropertyChanged(() => LookupFormId);
				}
			}
		}

		/// <summary>
		/// The identifier search command.  The view should bind directly to this command and if it's triggered then a dialog to search for
		/// and select an identifier will be launched.
		/// </summary>
		public ICommand IdentifierLookupCommand
		{
			get
			{
				if (_identifierLookupCommand == null)
				{
					_identifierLookupCommand = new DelegateCommand(() => { OnIdentifierLookup(); });
				}

				return _identifierLookupCommand;
			}
		}

		/// <summary>
		/// The set value type to general and set value type to reference commands.  Views should bind
		/// the relevant value type options directly to this command and if they are triggered then the view model
		/// will switch to the selected value type.
		/// </summary>
		public ICommand SetValueType
		{
			get
			{
				if (_setValueTypeCommand == null)
				{
					_setValueTypeCommand = new DelegateCommand<ParameterValueType?>(pvt =>
					{
						if (pvt.HasValue)
						{
							ValueType = pvt.Value;
						}
					});
				}
				return _setValueTypeCommand;
			}
		}

		/// <summary>
		/// Populates the identifier view model with the given value.  The value may be an identifier or a cell reference.
		/// If neither then all input is cleared along with the selected value and value type.
		/// </summary>
		/// <param name="parameterSource">The parameter to populate from.</param>
		public void Populate(IParameter parameterSource)
		{
			// A quoted value is taken as an identifier, otherwise a parseable cell address as a
			// reference; any other set value leaves the current state untouched.
			if (parameterSource.IsValueSet)
			{
				var stringWrapper = new StringWrapper(parameterSource.DisplayValue);
				if (stringWrapper.IsDoubleQuoted)
				{
					// The surrounding quotes are removed, so a display value of "ABC " becomes the
					// identifier ABC.
					Identifier = stringWrapper.ToString(StringDisplayFormat.Unquoted).Trim();
					return;
				}

				ICellReference cellReference;
				if (ServiceLocator.Current.GetInstance<ICellReferenceProvider>().TryParse(parameterSource.DisplayValue, out cellReference))
				{
					CellReference = cellReference;
					return;
				}
				// if neither then it's not identifier or reference then we'll explode it if ran as it's not valid.
			}
			else
			{
				Reset();
			}
		}

		/// <summary>
		/// Moves from another parameter view model (inside the selected datasets param vm) and migrates
		/// the selection value from inside the source to this one inside this instance.
		/// </summary>
		/// <param name="from">From.</param>
		public void MigrateSelection(IParameterViewModel from)
		{
			var fromVm = from as IIdentifierViewModel;
			if (fromVm != null)
			{
				// Each assignment below changes ValueType, so change notices are held back until
				// all three are copied; the explicit ValueType assignment comes last so the
				// source's mode wins.
				SuspendPropertyChanges();
				try
				{
					Identifier = fromVm.Identifier;
					CellReference = fromVm.CellReference;
					ValueType = fromVm.ValueType;
				}
				finally
				{
					ResumePropertyChanges();
				}
			}
		}

		/// <summary>
		/// Resets the input view model.
		/// </summary>
		public void Reset(bool selectDefault = false)
		{
			// The selectDefault argument is not read; an unset parameter always goes back to
			// General with an empty value.
			ValueType = ParameterValueType.General;
			Value.ClearValue();
			RaisePropertyChanged(() => Value);
		}

		/// <summary>
		/// Called when an identifier lookup.
		/// </summary>
		private void OnIdentifierLookup()
		{
			//Try to launch the provider dialog with the current value in the FormToken (If this was already chosen before, then it should automatically select it for the list)
			string identifier = null;
			// The typed identifier is handed to the lookup only in General mode, where it is the
			// current value; in Reference mode the lookup opens with no preselection.
			if (ValueType == ParameterValueType.General)
			{
				identifier = ServiceLocator.Current.GetInstance<IIdentifierLookupService>().GetIdentifier(LookupFormId, Identifier);
			}
			else
			{
				identifier = ServiceLocator.Current.GetInstance<IIdentifierLookupService>().GetIdentifier(LookupFormId);
			}
			// A null or empty result, such as a cancelled dialog, leaves the current input
			// unchanged.
			if (!string.IsNullOrEmpty(identifier))
			{
				Identifier = identifier;
			}
		}
		/// <summary>
		/// Reacts to any change in the currently selected values.
		/// </summary>
		private void OnSelectedValueChanged()
		{
			switch (ValueType)
			{
				case ParameterValueType.General:
					// In General mode the output is always the quoted identifier, so an empty
					// identifier still gives a quoted empty string.
					Value.DisplayValue = new StringWrapper(Identifier, StringDisplayFormat.DoubleQuoted).ToString();
					break;
				case ParameterValueType.Reference:
					if (CellReference == null)
					{
						Value.ClearValue();
					}
					else
					{
						Value.DisplayValue = CellReference.ToString();
					}
					break;
				default:
					// Only General and Reference are handled; any other value type throws here
					// whenever a value changes.
					throw new ArgumentException("ValueType = " + ValueType + " is not supported.");
			}
			RaisePropertyChanged(() => Value);
		}

		private void SetSavedValueTypeOrDefault()
		{
			// General is the default when no saved property exists; if the saved text does not
			// parse, TryParse leaves the enum at its default value instead.
			_selectedValueType = ParameterValueType.General;
			var property = _formProperties.GetProperty("CellOrIdentifier");
			if (property != null)
			{
				Enum.TryParse(property, out _selectedValueType);
			}
		}
	}
}
