/*
 * Plain data holders for scenarios: a scenario carries an id, name, description and a list of
 * inputs, each identified by id, address, name, value and worksheet id and name.
 */
using System.Collections.Generic;

namespace MITEZA.LinkingUi.Shared
{
    public class ScenarioDataModel
    {
        public string Id { get; set; }
        public string ScenarioName {get;set;}
        public string Description { get; set; }
        public List<ScenarioInputDataModel> ScenarioInputsList { get; set; }
    }

    public class ScenarioInputDataModel
    {
        public string Id { get; set; }
        public string Address { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
        public string WorksheetID { get; set; }
        public string WorksheetName { get; set; }
    }
}
