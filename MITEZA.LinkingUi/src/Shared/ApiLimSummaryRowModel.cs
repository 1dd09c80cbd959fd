/*
 * Plain row model for a linked-item summary. It pairs the service id and full source file name
 * with display fields such as location, names, source and destination types, sheet, address,
 * last-updated text and current scenario, plus a scenario-enabled flag and the list of scenarios.
 */
using System.Collections.Generic;

namespace MITEZA.LinkingUi.Shared
{
    public class ApiLimSummaryRowModel
    {
        //--- service model attributes
        public string Id { get; set; }
        public string SourceFullFileName { get; set; }

        //Application attributes
        public string DisplayLocation { get; set; }
        public string DisplayName { get; set; }
        public string DefaultDisplayName { get; set; }
        public string DestinationType { get; set; }
        public string SourceType { get; set; }
        public string Sheet { get; set; }
        public string SourceAddress { get; set; }        
        public string SourceFile { get; set; }
        public string LastUpdated { get; set; }
        public string CurrentScenario { get; set; }        
        public bool IsChildlinkScenarioEnabled { get; set; }
        public List<ScenarioDataModel> ScenarioList { get; set; }
    }
}
