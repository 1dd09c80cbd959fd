using System.Collections.Generic;

namespace FENDALIO.Linking.Api
{
    /// <summary>
    /// Model used to initialize API NewVerisonDetection controller.
    /// </summary>
    public class ApiNewVersionDetectionInitializeModel
    {
        /// <summary>
        /// Whether there is a new version
        /// </summary>
        public bool isThereNewVersion { get; set; }
        /// <summary>
        /// Gets or sets list of LinkIDs.
        /// </summary>
        public List<string> ListOfLinkIds { get; set; }
        /// <summary>
        /// Gets or sets the isLimOpen.
        /// </summary>
        public bool isLimOpen { get; set; }
    }
}
