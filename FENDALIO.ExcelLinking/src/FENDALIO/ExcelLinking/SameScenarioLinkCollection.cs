using System.Collections.Generic;
using FENDALIO.Linking;
using FENDALIO.Linking.Interfaces;
using FENDALIO.Utilities;

namespace FENDALIO.ExcelLinking
{
    /// <summary>
    /// A list of link destinations that share one source file and one selected scenario, carrying
    /// both values alongside the links.
    /// </summary>
    public class SameScenarioLinkCollection : List<ILinkDestination>, ISameScenarioLinkCollection
    {
        private string _fullFileName;
        private string _selectedScenario;

        /// <summary>
        /// The member _fullFileName has no meaning for this object.
        /// Linking will always ensure that all links in an object of this class
        /// belong to the same file 100% perfectly, including the case.
        /// The meaning is implicitly inherited from that.
        /// If you want to know the file name, just ask any of the links for it.
        /// </summary>
        public SameScenarioLinkCollection(List<ILinkDestination> linksWithSameSetScenario, string fullFileName, string selectedScenario)
            : base(linksWithSameSetScenario)
        {
            _fullFileName = fullFileName;
            _selectedScenario = selectedScenario;
        }
        /// <summary>
        /// Returns the name passed to the constructor, unchanged.
        /// </summary>
        public string FullFileName
        {
            get
            {
                return _fullFileName;
            }
        }

        public string SelectedScenario
        {
            get
            {
                return _selectedScenario;
            }
        }
    }
}
