/*
 * Plain holder for presentation scenario state: the current scenario, enabled and active flags,
 * and the scenario list.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace MITEZA.LinkingUi.Shared
{
    public class PresentationScenarioModel
    {
        public string currentScenario { get; set; }
        public bool isEnabled { get; set; }
        public bool isactive { get; set; }
        public List<ScenarioDataModel> ScenarioList;
    }
}
