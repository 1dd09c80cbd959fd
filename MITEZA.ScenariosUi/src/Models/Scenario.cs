using System.Collections.Generic;
using System.ComponentModel;
using Newtonsoft.Json;

namespace MITEZA.ScenariosUi.Models
{
    /// <summary>
    /// Scenario read from JSON. "id", "scenarioName" and "scenarioInputsList" map to Id, Name and
    /// Inputs, and a new instance starts with an empty, non-null Inputs list.
    /// </summary>
    public class Scenario
    {
        public Scenario()
        {
            this.Inputs = new List<ScenarioInput>();
        }

        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("scenarioName")]
        public string Name { get; set; }

        public string Description { get; set; }

        [JsonProperty("scenarioInputsList")]
        public List<ScenarioInput> Inputs { get; set; }
    }
}
