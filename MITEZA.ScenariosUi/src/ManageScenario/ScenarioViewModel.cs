/*
 * Presents one Scenario model to the view. Id, Name, Description and Inputs read and write through
 * to the wrapped model and raise a change only when the value differs, while IsExpanded is UI
 * state kept here. CopyModel builds a separate Scenario for the edit page, and Dispose empties the
 * inputs list.
 */
using System;
using System.Collections.Generic;
using FENDALIO.Interfaces;
using MITEZA.Localization;
using MITEZA.OfficeUi;
using MITEZA.OfficeUi.Core;
using MITEZA.PubSub;
using MITEZA.ScenariosUi.Models;


namespace MITEZA.ScenariosUi.ManageScenario
{
    public class ScenarioViewModel : NotifyPropertyChanged, IDisposable
    {
        private IScenarioAdapter _adapter;
        private bool _isExpanded;

        public ScenarioViewModel(IScenarioAdapter adapter, Scenario scenario)
        {
            // The scenario is stored as given, so it must be non-null before any property is read.
            this.Model = scenario;
            this._adapter = adapter;
        }

        public Scenario Model { get; set; }

        public Scenario CopyModel()
        {
            Scenario scenario = new Scenario();
            scenario.Id = this.Id;
            scenario.Name = this.Name;
            // Description is read from Model directly and the other fields through the properties;
            // all of them read the same model.
            scenario.Description = this.Model.Description;

            List<ScenarioInput> inputs = new List<ScenarioInput>();
            // Copies the list but not its items, so the copy and this model share each
            // ScenarioInput. For example, changing an input's Value through the copy is also
            // visible here. A null Inputs throws here.
            foreach (var input in this.Inputs)
            {
                inputs.Add(input);
            }
            scenario.Inputs = inputs;
            return scenario;
        }

        public string Id
        {
            get
            {
                return this.Model.Id;
            }
            set
            {
                // Strings compare by value, so assigning an equal string raises nothing. Name and
                // Description follow the same rule.
                if (this.Model.Id != value)
                {
                    this.Model.Id = value;
                    OnPropertyChanged("Id");
                }
            }
        }

        public string Name
        {
            get
            {
                return this.Model.Name;
            }
            set
            {
                if (this.Model.Name != value)
                {
                    this.Model.Name = value;
                    OnPropertyChanged("Name");
                }
            }

        }

        public string Description
        {
            get
            {
                return this.Model.Description;
            }

            set
            {
                if (this.Model.Description != value)
                {
                    this.Model.Description = value;
                    OnPropertyChanged("Description");
                }
            }
        }

        public bool IsExpanded
        {
            get
            {
                return _isExpanded;
            }

            set
            {
                if (_isExpanded != value)
                {
                    _isExpanded = value;
                    OnPropertyChanged("IsExpanded");
                }
            }
        }

        public List<ScenarioInput> Inputs
        {
            get { return this.Model.Inputs; }
            set
            {
                // Compares the lists by reference. Assigning a different list raises Inputs even
                // if its contents match, while changing the current list in place raises nothing.
                if (this.Model.Inputs != value)
                {
                    this.Model.Inputs = value;
                    OnPropertyChanged("Inputs");
                }
            }
        }

        public void Dispose()
        {
            if (this.Inputs != null)
                DisposeInputs();
        }

        private void DisposeInputs()
        {
            // Clears the model's own list in place, so the Scenario object loses its inputs too.
            // Copies made by CopyModel keep theirs because they hold a separate list.
            this.Inputs.Clear();
        }

    }
}
