/*
 * Drives one tab of a formula builder. It loads metric trees, function signatures and display
 * contexts asynchronously, then keeps one Formula in step with the selected tree item, the
 * selected function signature and the user's parameter values. A tree selection change goes
 * through Tree_SelectedItemChanged, which narrows the signature list and may replace the Formula.
 * RefreshFormula then writes the identifier, the metric and every parameter view model into the
 * formula's function. Parameter view models come from a shared cache and carry their values over
 * by parameter id when sections are rebuilt. The advanced-section expanded state goes through an
 * aggregator event that every tab instance subscribes to, and is saved in form properties.
 */
using LanbeLio.OfficeFormulas.Builder.Events;
using LanbeLio.OfficeFormulas.Builder.Models;
using LanbeLio.OfficeFormulas.Builder.Models.Controls;
using LanbeLio.OfficeFormulas.Builder.Models.MetricTree;
using LanbeLio.OfficeFormulas.Builder.Services;
using LanbeLio.OfficeFormulas.Builder.ViewModels.ParametersViewModels;
using LanbeLio.OfficeFormulas.ContentCache;
using LanbeLio.OfficeFormulas.Functions;
using LanbeLio.OfficeFormulas.MetricLookup;
using LanbeLio.OfficeFormulas.Metrics;
using LanbeLio.OfficeFormulas.Parameters;
using FENDALIO.Logging;
using FENDALIO.UsageTracking;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.ViewModel;
using Microsoft.Practices.ServiceLocation;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace LanbeLio.OfficeFormulas.Builder.ViewModels
{
    public class TabPageViewModel : NotificationObject, ITabPageViewModel
    {

		#region Fields
		private Tab _tab;
        private bool _isActive;
        private bool _isAdvancedSectionExpanded;
        private FunctionSignatureProvider _functionSignatureProvider;
		private DelegateCommand _addFormulasCommand;
		private DelegateCommand _addMetricsCommand;
		private ReadOnlyCollection<IMetricTreeViewModel> _metricTrees;
		private IMetricTreeViewModel _selectedMetricTree;
		private IFormula _formula;
		private ObservableCollection<IFunctionSignature> _functionSignatures;
		private IFunctionSignature _selectedFunctionSignature;
		private IIdentifierViewModel _identifierViewModel;
		private IOutputOptionsViewModel _outputOptions;
		private DisplayContextProvider _displayContextProvider;
		private ControlDisplayContextProvider _controlDisplayContextProvider;
		private IParametersViewModelCache _parametersViewModelCache;
		private ReadOnlyCollection<IParametersViewModel> _standardSections;
		private ReadOnlyCollection<AdvancedSectionListItem<IParametersViewModel>> _advancedSections;
		/// <summary>
		/// Parameter view models of the current display context, in section order; the identifier
		/// view model is wired separately and is not in this list.
		/// </summary>
		private List<IParameterViewModel> _parameterViewModels;
		private LanbeLio.OfficeFormula.UI.Windows.Sticky.FormPropertyCollection _formProperties;
		/// <summary>
		/// Continuation that finishes setup on the captured synchronization context; callers can
		/// wait on it through InitializationTask before using trees or signatures.
		/// </summary>
		private Task _initializationTask;
		#endregion


		public string Title
		{
            get { return _tab.Title; }
        }

        public string TitleWithHotKey
		{
            get { return _tab.TitleWithHotKey; }
        }

        public bool IsActive
		{
            get
			{
                return _isActive;
            }
            // Turning a tab on copies its lookup id into the identifier view model passed in and
            // records this tab's title under "ActiveTabName". Both commands' IsActive flags follow
            // the value in either direction.
            set
			{
                if (_isActive != value)
				{
                    _isActive = value;

                    if (_isActive)
					{
                        _identifierViewModel.LookupFormId = _tab.IdentifierLookup;
                        _formProperties.SetProperty("ActiveTabName", Title);
                    }
					_addFormulasCommand.IsActive = value;
					_addMetricsCommand.IsActive = value;

					RaisePropertyChanged(() => IsActive);
                }
            }
        }

        public bool IsAdvancedSectionExpanded
		{
            get { return _isAdvancedSectionExpanded; }
            // The field is not assigned here. Publishing the event reaches the subscription made
            // in the constructor, which sets the field and raises the change through
            // SetIsAdvancedSectionExpanded before the stored string is written.
            set
			{
                if (_isAdvancedSectionExpanded != value)
				{
                    ServiceLocator.Current.GetInstance<IEventAggregator>()
                        .GetEvent<AdvancedSectionExpandedEvent>()
                        .Publish(value);

					_formProperties.SetProperty("AdvancedSectionExpanded", _isAdvancedSectionExpanded.ToString());
                }
            }
        }

        /// <summary>
        /// Target of the aggregator subscription, so a published value updates this tab even when
        /// another tab published it.
        /// </summary>
        private void SetIsAdvancedSectionExpanded(bool value)
		{
            _isAdvancedSectionExpanded = value;
            RaisePropertyChanged(() => IsAdvancedSectionExpanded);
        }

        public ReadOnlyCollection<IMetricTreeViewModel> MetricTrees
		{
            get
			{
                return _metricTrees;
            }
            set
			{
                if (_metricTrees != value)
				{
                    _metricTrees = value;
                    RaisePropertyChanged(() => MetricTrees);
                }
            }
        }

        public Visibility MetricsTreesDropdownVisible
		{
            get
			{
                // With zero or one tree there is nothing to choose, so the dropdown is collapsed;
                // for example, two trees make it visible.
                if (MetricTrees.Count() <= 1)
				{
                    return Visibility.Collapsed;
                }
                else
				{
                    return Visibility.Visible;
                }
            }
        }

        public IMetricTreeViewModel SelectedMetricTree
		{
            get
			{
                return _selectedMetricTree;
            }
            set
			{
                if (_selectedMetricTree != value)
				{
                    CacheItemBase selectedItemAsSearchable = null;

                    // Save the search item before unregistering the event and changing the value
                    if (_selectedMetricTree != null)
					{
						// Unhooking before the switch keeps the old tree's later selection changes
						// from refreshing this tab's formula.
						_selectedMetricTree.SelectedItemChanged -= Tree_SelectedItemChanged;
                        selectedItemAsSearchable = _selectedMetricTree.GetSelectedItemAsSearchable(Title);
                    }

                    _selectedMetricTree = value;
                    RaisePropertyChanged(() => SelectedMetricTree);

                    if (_selectedMetricTree != null)
					{
                        // Select the new tree's selected item without raising the event.
                        if (selectedItemAsSearchable != null)
						{
                            _selectedMetricTree.Select(selectedItemAsSearchable);
                        }

                        // Explicitly invoke the event.
                        Tree_SelectedItemChanged(_selectedMetricTree.SelectedItem);

						// Subscribing only after the explicit call means the Select above and the
						// manual invocation refresh the formula once, not twice.
						_selectedMetricTree.SelectedItemChanged += Tree_SelectedItemChanged;
                    }
                }
            }
        }

        public event Action<ITabPageViewModel, IMetricTreeItemViewModel> SelectedTreeItemChanged;

        public ObservableCollection<IFunctionSignature> FunctionSignatures
		{
            get
			{
                return _functionSignatures;
            }
            set
			{
                if (_functionSignatures != value)
				{
                    _functionSignatures = value;
                    RaisePropertyChanged(() => FunctionSignatures);
                }
            }
        }

        public IFunctionSignature SelectedFunctionSignature
		{
            get
			{
                return _selectedFunctionSignature;
            }
            set
			{
                // Null is ignored. Any non-null value, even the one already selected, builds a new
                // Formula with the current output layout, rebuilds the parameter sections for it
                // and refreshes it.
                if (value != null)
				{
                    _selectedFunctionSignature = value;
                    RaisePropertyChanged(() => SelectedFunctionSignature);

                    _formula = new Formula(_selectedFunctionSignature, _outputOptions.Layout);

                    SetParametersViewModels();

                    RefreshFormula();
                }
            }
        }

        public IFunctionSignature SetSelectedFunctionSignature(LanbeLioFunction function)
		{
            // Matches by the function's name, not by reference; when nothing matches, the
            // selection is left unchanged and null is returned.
            var fs = FunctionSignatures.FirstOrDefault(x => function.IsMatchingName(x.Name));

            if (fs != null)
			{
               SelectedFunctionSignature = fs;
            }

            return fs;
        }

        public IdentifierLookupId IdLookupFormId
		{
            get { return _tab.IdentifierLookup; }
        }

        public IFormula Formula
		{
            get { return _formula; }
            set
			{
                if (_formula != value)
				{
                    _formula = value;
                    RefreshFormula();
                }
            }
        }

        public event Action<IEnumerable<IFormula>> AddFormulasRequest;

        public ReadOnlyCollection<IParametersViewModel> StandardSections { get { return _standardSections; } }
        public ReadOnlyCollection<AdvancedSectionListItem<IParametersViewModel>> AdvancedSections { get { return _advancedSections; } }
        public ICommand AddFormulasCommand { get { return _addFormulasCommand; } }
		public ICommand AddMetricsCommand { get { return _addMetricsCommand; } }
        public Task InitializationTask { get { return _initializationTask; } }

        /// <summary>
        /// Parameterless constructor passes null for every dependency.
        /// </summary>
        public TabPageViewModel() : this(null, null, null, null){}

        public TabPageViewModel(Tab tab, IIdentifierViewModel identifierVM, IOutputOptionsViewModel outputOptions, LanbeLio.OfficeFormula.UI.Windows.Sticky.FormPropertyCollection formProperties)
		{
            _tab = tab;
            _isActive = false;
            _formProperties = formProperties;
            // Must run after _formProperties is assigned, because it reads the saved expanded
            // state from it.
            _isAdvancedSectionExpanded = GetSavedAdvancedSectionExpandedOrDefault();
            _parameterViewModels = new List<IParameterViewModel>();
            _parametersViewModelCache = ServiceLocator.Current.GetInstance<IParametersViewModelCache>();

            _addFormulasCommand = new DelegateCommand(() => OnAddFormulas(), () => CanExecuteAddFormulasCommand());
            _addMetricsCommand = new DelegateCommand(() => OnAddMetrics(), () => CanExecuteAddMetricsCommand());

            _identifierViewModel = identifierVM;
            // The identifier view model is subscribed here once, separately from the section
            // parameters, so a change to it also triggers RefreshFormula.
            WireUpParameterValueChangedEvent(new List<IParameterViewModel> { _identifierViewModel });

            ServiceLocator.Current.GetInstance<IEventAggregator>()
                .GetEvent<AdvancedSectionExpandedEvent>()
                .Subscribe(newValue => SetIsAdvancedSectionExpanded(newValue));

            _outputOptions = outputOptions;
            _outputOptions.PropertyChanged += OutputOptions_PropertyChanged;

            var svc = ServiceLocator.Current.GetInstance<IModelsService>();
            var treesTask = svc.DoGetMetricTreeProvider();
            var funcSigTask = svc.DoGetFunctionSignatureProvider();
            var displayContextTask = svc.DoGetDisplayContextProvider();
            var controlDisplayContextTask = svc.DoGetControlDisplayContextProvider();

            // Continue after the tasks complete and update the UI.
            if (SynchronizationContext.Current == null)
			{
                // TaskScheduler.FromCurrentSynchronizationContext throws when no context is
                // current, so a plain context is installed first for callers without one.
                SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
            }
            // The four provider tasks run concurrently; the continuation reads their Result values
            // only after all have finished, on the captured context.
            _initializationTask = Task.Factory.ContinueWhenAll(new Task[] { treesTask, funcSigTask, displayContextTask, controlDisplayContextTask }, tasks =>
            {
                // Trees are added first, so selecting the default tree runs while _formula is
                // still null, and RefreshFormula does nothing at that point.
                AddTrees(treesTask.Result);

                _functionSignatureProvider = funcSigTask.Result;
                _displayContextProvider = displayContextTask.Result;
                _controlDisplayContextProvider = controlDisplayContextTask.Result;

                var initialFunc = _functionSignatureProvider.Items[_tab.DefaultFunctionSignatureId];
                FunctionSignatures = new ObservableCollection<IFunctionSignature> { initialFunc };
                // The field is set directly, not through the setter, so the parameter sections are
                // built from the tab's default display context below instead of one looked up from
                // the selected metric.
                _selectedFunctionSignature = initialFunc;
                RaisePropertyChanged(() => SelectedFunctionSignature);

                _formula = new Formula(_selectedFunctionSignature, _outputOptions.Layout);

                SetParametersViewModels(_displayContextProvider.Items[_tab.DefaultDisplayContextId]);

                RefreshFormula();
            }, CancellationToken.None, TaskContinuationOptions.None, TaskScheduler.FromCurrentSynchronizationContext()).LogErrors();
        }

        public void Select(MetricSearchItem msi)
		{
            // Chooses the tree whose display name equals the folder's tree name, or the first tree
            // when the folder names none. If no tree matches the name, the selection is left
            // alone, but the tab is still activated.
            var folderToSelect = msi.Parent;

            // If the metric's parent folder has a metric tree name, select that tree.
            IMetricTreeViewModel treeToSelect = null;
            if (folderToSelect.MetricTreeName != null)
			{
                treeToSelect = MetricTrees.FirstOrDefault(mvm => mvm.DisplayName == folderToSelect.MetricTreeName);
            }
            else
			{
                // Select the first tree.
                treeToSelect = MetricTrees[0];
            }

            if (treeToSelect != null)
			{
                // Leave the current tree first, so that its selection is not carried over onto
                // the search result in the new tree.
                if (treeToSelect != SelectedMetricTree)
				{
                    SelectedMetricTree = null;
                }
                treeToSelect.Select(msi);
                SelectedMetricTree = treeToSelect;
            }

            IsActive = true;
        }

        public void PopulateParameterViewModel(int parameterId, IParameter parameterSource)
		{
            // Every view model with that id is populated, not only the first.
            foreach (var pvm in _parameterViewModels)
            {
                if (pvm.ParameterId == parameterId)
                {
                    pvm.Populate(parameterSource);
                }
            }
        }

        private void OnAddFormulas()
		{
            if (AddFormulasRequest != null)
			{
                // The current Formula is sent as a one-item list.
                AddFormulasRequest(new List<IFormula> { Formula });
			}
		}

        private void OnAddMetrics()
		{
            ServiceLocator.Current.GetInstance<IEventAggregator>()
                .GetEvent<AddMetricsEvent>()
                .Publish(new Metric[] { SelectedMetricTree.SelectedItem.Metric });
        }

        private bool CanExecuteAddFormulasCommand()
		{
            var f = Formula;
            // Enabled only when a formula exists and the selected signature reports all required
            // parameters set on its function.
            return f != null && SelectedFunctionSignature.AreRequiredParametersSet(f.GetLanbeLioFunction());
        }

        private bool CanExecuteAddMetricsCommand()
		{
            return (SelectedMetricTree != null && SelectedMetricTree.SelectedItem != null && SelectedMetricTree.SelectedItem.HasMetric);
        }

        private void OnParameterValueChanged(object sender, System.ComponentModel.PropertyChangedEventArgs args)
		{
            var pvm = (IParameterViewModel)sender;
            var valuePropertyName = PropertySupport.ExtractPropertyName(() => pvm.Value);

            // Only changes to the Value property rebuild the formula; other property notifications
            // from parameter view models are ignored.
            if (args.PropertyName == valuePropertyName)
            {
                RefreshFormula();
            }
        }

		#region Private Refresh
		/// <summary>
		/// Uses the selected tree's selected item, so SelectedMetricTree must be non-null whenever
		/// a parameter or layout change arrives.
		/// </summary>
		private void RefreshFormula()
		{
			RefreshFormula(SelectedMetricTree.SelectedItem);
		}

		private void RefreshFormula(IMetricTreeItemViewModel selectedTreeItem)
		{
			if (Formula != null)
			{
				// Update the IDs.
				UpdateParameterValue(_identifierViewModel);

				// Parameter 2 gets the metric's double-quoted value; parameter 3, when the
				// function has it, gets the item's display name wrapped as a double-quoted string.
				// Without a metric, both are cleared.
				if (selectedTreeItem == null || !selectedTreeItem.HasMetric)
				{
					ClearParameterValue(2);
					if (ParameterExists(3))
					{
						ClearParameterValue(3);
					}
				}
				else
				{
					SetParameterValue(2, selectedTreeItem.Metric.DoubleQuotedValue);
					if (ParameterExists(3))
					{
						SetParameterValue(3, new StringWrapper(selectedTreeItem.DisplayName, StringDisplayFormat.DoubleQuoted).ToString());
					}
				}

				// Update the user parameters.
				foreach (var pvm in _parameterViewModels)
				{
					UpdateParameterValue(pvm);
				}

				RaisePropertyChanged(() => Formula);

				// Re-evaluated after every write, because the button's state depends on whether
				// required parameters are now set.
				_addFormulasCommand.RaiseCanExecuteChanged();
			}
		}

		private void Tree_SelectedItemChanged(IMetricTreeItemViewModel newSelectedItem)
		{
			// Signatures are set first because that may replace SelectedFunctionSignature and the
			// Formula. The refresh then writes the new item into whichever formula is current.
			SetFunctionSignatures(newSelectedItem);
			RefreshFormula(newSelectedItem);

			_addFormulasCommand.RaiseCanExecuteChanged();
			_addMetricsCommand.RaiseCanExecuteChanged();

			if (SelectedTreeItemChanged != null)
			{
				SelectedTreeItemChanged(this, newSelectedItem);
			}
		}

        private void OutputOptions_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
            var ovm = (IOutputOptionsViewModel)sender;
            // Only a Layout change matters, and only for array functions; the formula is refreshed
            // only when SetArrayLayout returns true.
            if (e.PropertyName == PropertySupport.ExtractPropertyName(() => ovm.Layout))
            {
                var af = Formula.GetLanbeLioFunction() as ArrayFunction;
                if (af != null && af.SetArrayLayout(_outputOptions.Layout))
                {
                    RefreshFormula();
                }
            }
        }
		#endregion Private Refresh

		#region Private SetParameterValues
		private void AddTrees(MetricTreeProvider metricTreeProvider)
		{
			var trees = new List<IMetricTreeViewModel>();
			var vmFactory = ServiceLocator.Current.GetInstance<IViewModelFactory>();

			// Trees are built in the tab's MetricTreeIds order. This tab's commands are registered
			// in each tree's composite commands, so a tree's buttons reach them.
			foreach (var treeId in _tab.MetricTreeIds)
			{
				var vm = vmFactory.GetMetricTreeViewModel(treeId, metricTreeProvider);
				vm.AddFormulasCommand.RegisterCommand(AddFormulasCommand);
				vm.AddMetricsCommand.RegisterCommand(AddMetricsCommand);
				trees.Add(vm);
				if (treeId == _tab.DefaultMetricTreeId)
				{
					// The default tree is selected during the loop, before MetricTrees itself is
					// published below.
					SelectedMetricTree = vm;
				}
			}

			MetricTrees = new ReadOnlyCollection<IMetricTreeViewModel>(trees);
		}

		private void SetFunctionSignatures(IMetricTreeItemViewModel selectedTreeItem)
		{
			if (selectedTreeItem != null && selectedTreeItem.HasMetric)
			{
				try
				{
					// If the metric only has one valid function, make sure that's selected.
					FunctionSignatures = new ObservableCollection<IFunctionSignature>(selectedTreeItem.Metric.FunctionSignatureIds.Select(i => _functionSignatureProvider.Items[i]));

					if (SetSelectedFunctionSignature(Formula.GetLanbeLioFunction()) == null)
					{
						SelectedFunctionSignature = _functionSignatureProvider.Items[selectedTreeItem.Metric.DefaultFunctionSignatureId];
					}
				}
				catch (KeyNotFoundException knfe)
				{
					// Metric data has a bad function signature id.
					FunctionSignatures = new ObservableCollection<IFunctionSignature>();
                    // An unknown id empties the signature list. The error is logged later through
                    // the dispatcher queue, not inside this call.
                    Dispatcher.CurrentDispatcher.BeginInvoke(new Action(() => ServiceLocator.Current.GetInstance<ILogger>().Error(knfe, "Metric \"" + selectedTreeItem.Metric.UnquotedValue + "\" has a functionSignatureId that doesn't exist in the FunctionSignatureProvider.")));
				}
			}
			else
			{
				// Use the original function that opened the window.
				FunctionSignatures = new ObservableCollection<IFunctionSignature>() { SelectedFunctionSignature };
			}
		}

		private void SetParametersViewModels()
		{
			var metric = SelectedMetricTree.SelectedItem;
			// Without a metric on the selected item, the sections are left as they are.
			if (metric != null && metric.HasMetric)
			{
				var displayContext = _displayContextProvider.Get(SelectedFunctionSignature, metric.Metric);
				SetParametersViewModels(displayContext);
			}
		}

		private void SetParametersViewModels(DisplayContext displayContext)
		{
			var standardVMs = new List<IParametersViewModel>();
			var advancedVMs = new List<AdvancedSectionListItem<IParametersViewModel>>();
			// The previous list is kept so new view models can copy values from old ones with the
			// same parameter id.
			var oldVMs = _parameterViewModels;
			_parameterViewModels = new List<IParameterViewModel>();

			if (displayContext.ParametersViews != null)
			{
				AdvancedSectionListItem<IParametersViewModel> advancedVM = null;

				foreach (var view in displayContext.ParametersViews)
				{
					// View models are reused from the cache per view, so the same instance can
					// appear in both the old and new lists.
					var vm = _parametersViewModelCache.Get(view);
					if (vm == null)
					{
						vm = _parametersViewModelCache.Add(view, _controlDisplayContextProvider);
					}

					foreach (var newP in vm.Parameters)
					{
						var oldP = oldVMs.FirstOrDefault(p => p.ParameterId == newP.ParameterId);

						// An old parameter with a set value passes its selection on, unless it is
						// the same instance, which already holds it. Otherwise required parameters
						// are reset to their defaults.
						if (oldP != null && oldP.Value.IsValueSet)
						{
							if (oldP != newP)
							{
								// Get the previous parameter selection.
								newP.MigrateSelection(oldP);
							}
						}
						else if (SelectedFunctionSignature.IsRequired(newP.ParameterId))
						{
							// Default the value for any required parameters.
							newP.Reset(true);
						}
					}

					_parameterViewModels.AddRange(vm.Parameters);

					switch (view.Section)
					{
						case ParametersSectionId.Standard:
							standardVMs.Add(vm);
							break;
						// Advanced views are paired in order into two columns; for example, views
						// A, B and C become rows (A, B) and (C, empty).
						case ParametersSectionId.Advanced:
							// There are two columns in the Advanced Context.
							if (advancedVM == null)
							{
								advancedVM = new AdvancedSectionListItem<IParametersViewModel> { Column1 = vm };
							}
							else
							{
								advancedVM.Column2 = vm;
								advancedVMs.Add(advancedVM);
								advancedVM = null;
							}
							break;
					}
				}

				// Unhooking old view models before hooking the new ones leaves a cached instance
				// present in both lists with exactly one handler.
				UnwireUpParameterValueChangedEvent(oldVMs);
				WireUpParameterValueChangedEvent(_parameterViewModels);

				// Its not possible for there to be only one advanced VM in a context right now, but check just in case.
				if (advancedVM != null)
				{
					advancedVMs.Add(advancedVM);
				}
			}

			// Both section collections are replaced, not edited, and change notifications tell
			// bound views to rebind.
			_standardSections = new ReadOnlyCollection<IParametersViewModel>(standardVMs);
			_advancedSections = new ReadOnlyCollection<AdvancedSectionListItem<IParametersViewModel>>(advancedVMs);

			RaisePropertyChanged(() => StandardSections);
			RaisePropertyChanged(() => AdvancedSections);
		}

		private void WireUpParameterValueChangedEvent(List<IParameterViewModel> parameters)
		{
			foreach (var pmv in parameters)
			{
				pmv.PropertyChanged += OnParameterValueChanged;
			}
		}

		private void UnwireUpParameterValueChangedEvent(List<IParameterViewModel> parameters)
		{
			foreach (var pmv in parameters)
			{
				pmv.PropertyChanged -= OnParameterValueChanged;
			}
		}

		private void UpdateParameterValue(IParameterViewModel pvm)
		{
			// A parameter without a value is cleared from the function rather than skipped, so a
			// value the user removes also disappears from the formula.
			if (pvm.Value.IsValueSet)
			{
				SetParameterValue(pvm.ParameterId, pvm.Value.DisplayValue);
			}
			else
			{
				ClearParameterValue(pvm.ParameterId);
			}
		}

		private void SetParameterValue(int parameterId, string displayValue)
		{
			// Failures are logged and swallowed, so one bad parameter does not stop the rest of a
			// refresh.
			try
			{
				SelectedFunctionSignature.SetParameterValue(Formula.GetLanbeLioFunction(), parameterId, displayValue);
			}
			catch (Exception ex)
			{
				ServiceLocator.Current.GetInstance<ILogger>().Error(ex);
			}
		}

		private void ClearParameterValue(int parameterId)
		{
			try
			{
				SelectedFunctionSignature.ClearParameterValue(Formula.GetLanbeLioFunction(), parameterId);
			}
			catch (Exception ex)
			{
				ServiceLocator.Current.GetInstance<ILogger>().Error(ex);
			}
		}

		private bool ParameterExists(int parameterId)
		{
			// Not wrapped in a handler: an exception here reaches RefreshFormula's caller.
			return SelectedFunctionSignature.ParameterExists(Formula.GetLanbeLioFunction(), parameterId);
		}
		#endregion Private SetParameterValues

		private bool GetSavedAdvancedSectionExpandedOrDefault()
		{
			var defaultAdvancedSectionExpanded = false;
			var savedAdvancedExpandedStr = _formProperties.GetProperty("AdvancedSectionExpanded");

			if (savedAdvancedExpandedStr != null)
			{
				// A missing or unparseable value gives false; for example "True" gives true and
				// "yes" gives false, since TryParse sets the out value to false on failure.
				bool.TryParse(savedAdvancedExpandedStr, out defaultAdvancedSectionExpanded);
			}

			return defaultAdvancedSectionExpanded;
		}
    }
}
