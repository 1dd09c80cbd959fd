/*
 * Combines a link collection with a list of link destinations and exposes one source file name and
 * a selected scenario.
 */
using FENDALIO.Linking;
using FENDALIO.Linking.Interfaces;
using System.Collections.Generic;

namespace FENDALIO.ExcelLinking
{
    public interface ISameScenarioLinkCollection : ILinkCollection, IList<ILinkDestination>
    {
        string FullFileName { get; }

        string SelectedScenario { get; }
    }
}
