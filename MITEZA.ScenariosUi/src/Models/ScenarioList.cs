using System.Collections.Generic;
using Newtonsoft.Json;

namespace MITEZA.ScenariosUi.Models
{
    /// <summary>
    /// Root of the scenarios JSON. Its "scenarios" array fills Scenarios, which starts as an empty
    /// list.
    /// </summary>
    public class ScenarioList
    {
        public ScenarioList()
        {
            this.Scenarios = new List<Scenario>();
        }

        [JsonProperty("scenarios")]
        public List<Scenario> Scenarios { get; set; }
    }
}
