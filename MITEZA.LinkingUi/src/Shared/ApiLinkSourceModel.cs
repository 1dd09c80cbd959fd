/*
 * Plain data holder for one link source: id, name, path, link count, scenario state, file paths,
 * the links and scenarios it holds, and thumbnail data.
 */
using System.Collections.Generic;

namespace MITEZA.LinkingUi.Shared
{
    public class ApiLinkSourceModel
    {
        public int id { get; set; }
        public string SourceName { get; set; }
        public string FullPath { get; set; }
        public int LinkCount { get; set; }
        public string CurrentScenario { get; set; }
        public bool ScenariosEnabled { get; set; }
        public bool IsParentLinkScenariosActive { get; set; }
        public List<string> FilePaths { get; set; }
        /// <summary>
        /// A public field rather than a property, so WPF data binding, which binds only to
        /// properties, cannot reach it.
        /// </summary>
        public List<ApiLimSummaryRowModel> LinksInSource;
        public List<ScenarioDataModel> ScenariosInSource { get; set; }
        public string ThumbnailImage { get; set; }
        public int ThumbnailIndex { get; set; }
    }


}
