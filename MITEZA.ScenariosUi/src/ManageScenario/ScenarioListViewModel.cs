/*
 * Wraps a parsed ScenarioList as an observable collection of ScenarioViewModel for binding. It
 * holds a selected item and one expanded flag, and pushes the flag to every scenario when it
 * changes. Dispose disposes each scenario and then empties the collection.
 */
using System;
using System.Collections.ObjectModel;
using MITEZA.OfficeUi;
using MITEZA.ScenariosUi.Models;
using FENDALIO.Interfaces;

namespace MITEZA.ScenariosUi.ManageScenario
{
    public class ScenarioListViewModel : NotifyPropertyChanged, IDisposable
    {
        private IScenarioAdapter _adapter;
        public ObservableCollection<ScenarioViewModel> Scenarios { get; set; }

        private bool _isExpanded;
        private ScenarioViewModel _selectedItem;

        public ScenarioListViewModel(IScenarioAdapter adapter, ScenarioList scenarios)
        {
            this._adapter = adapter;
            this.Scenarios = InitializeScenarioList(scenarios);
            this.SelectedItem = null;
        }

        private ObservableCollection<ScenarioViewModel> InitializeScenarioList(ScenarioList scenarios)
        {
            ObservableCollection<ScenarioViewModel> scenarioList = new ObservableCollection<ScenarioViewModel>();

            // A null list or a null Scenarios property yields an empty collection rather than an
            // error.
            if (scenarios == null || scenarios.Scenarios == null)
                return scenarioList;

            foreach (var scenario in scenarios.Scenarios)
            {
                // Each wrapper shares the adapter and points at the parsed Scenario object itself,
                // so edits made through a wrapper change the parsed model.
                ScenarioViewModel scenarioModel = new ScenarioViewModel(_adapter, scenario);
                scenarioModel.IsExpanded = false;
                scenarioList.Add(scenarioModel);
            }
            return scenarioList;
        }

        public bool IsExpanded
        {
            get
            {
                return _isExpanded;
            }
            set
            {
                // Only a change is pushed down. For example, setting true when the flag is already
                // true leaves individually collapsed items collapsed.
                if (_isExpanded != value)
                {
                    _isExpanded = value;

                    foreach (ScenarioViewModel scenario in Scenarios)
                    {
                        scenario.IsExpanded = value;
                    }

                    OnPropertyChanged("IsExpanded");
                }
            }
        }

        public ScenarioViewModel SelectedItem
        {
            get
            {
                return _selectedItem;
            }
            set
            {
                // Compares references, so assigning the same item again raises no notification.
                if (_selectedItem != value)
                {
                    _selectedItem = value;
                    OnPropertyChanged("SelectedItem");
                }
            }
        }

        public void Dispose()
        {
            if (this.Scenarios != null)
                this.DisposeScenarios();

            this.Scenarios.Clear();

        }

        private void DisposeScenarios()
        {
            foreach (ScenarioViewModel scenario in this.Scenarios)
            {
                scenario.Dispose();
            }
        }
    }
}
