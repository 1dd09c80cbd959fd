/*
 * Splits links into groups that share a source file, whether a selected scenario exists, and the
 * scenario name, then makes one update invoker per group. Groups without a scenario come first,
 * because false sorts before true, followed by ordering on file name and scenario. Links inside
 * each group are ordered by display location. Excel groups with a scenario get a
 * SameScenarioUpdateInvoker, other Excel groups a SameSourceComUpdateInvoker, and PowerPoint files
 * a SameSourceUpdateInvoker. Any other file type raises ArgumentException.
 */
using FENDALIO.Linking.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace FENDALIO.ExcelLinking
{
    using FENDALIO.Collections;
    using FENDALIO.Interfaces;
    using Linking;
    using Linking.Interfaces;
    using PowerPointWrappers;
    using MITEZA.Automators;
    using Utilities;

    public class UpdateSorter
    {
        #region Constructors

        /// <summary>
        /// The constructor is private; callers use the single object held in Instance.
        /// </summary>
        private UpdateSorter()
        {
        }

        #endregion Constructors

        #region Methods

        public List<IUpdateInvoker> Sort(List<ILinkDestination> linksToSort)
        {
            // Example: three links to a.xlsx, two with no scenario and one with scenario "S", make
            // two groups. The no-scenario group of two comes first, because its ExistsScenario key
            // is false.
            var orderedGroups = from link in linksToSort.Cast<ILinkDestination>()
                                group link by new
                                {
                                    link.LinkInfo.FullFileName,
                                    ExistsScenario = link.LinkInfo.ExistsSelectedScenario(),
                                    link.LinkInfo.SelectedScenario
                                }
                into g
                                orderby g.Key.ExistsScenario, g.Key.FullFileName, g.Key.SelectedScenario
                                select new { CommonProperties = g.Key, Links = (from link in g orderby link.DisplayLocation select link).ToList() };
            int numberOfGroups = orderedGroups.Count();
            var invokers = new List<IUpdateInvoker>();
            for (int i = 0; i < numberOfGroups; i++)
            {
                var group= orderedGroups.ElementAt(i);
                // The file type is checked per group, so one group with an unknown type makes Sort
                // throw before it returns any invokers.
                if (ExcelWrappers.Workbook.IsExcelWorkbookFile(group.CommonProperties.FullFileName)) // If Link Information is referring to Excel file
                {
                    if (group.CommonProperties.ExistsScenario)
                    {
                        var linksWithSameScenario = new SameScenarioLinkCollection(
                        		 group.Links.ToList(),
                             group.CommonProperties.FullFileName,
                             group.CommonProperties.SelectedScenario
                         );
                        // Both flags are true, so after the update the applied scenario is
                        // reverted and any changed selection is restored.
                        var invoker = new SameScenarioUpdateInvoker(linksWithSameScenario, true, true);
                        invokers.Add(invoker);
                    }
                    else if (OfficeAutomator.IsFileOpen(group.CommonProperties.FullFileName))
                    {
                        // Whether the Excel file is open or not, and whether or not a link targets
                        // PowerPoint, a group without a scenario is wrapped in a new
                        // LinkCollection of its ordered links.
                        var invoker = new SameSourceComUpdateInvoker(new LinkCollection(group.Links), group.CommonProperties.FullFileName);
                        invokers.Add(invoker);
                    }
                    else if (group.Links.FirstOrDefault(l => l.DestinationType == DestinationType.PowerPoint) == null)
                    {
                        invokers.Add(new SameSourceComUpdateInvoker(new LinkCollection(group.Links), group.CommonProperties.FullFileName));
                    }
                    else
                    {
                        invokers.Add(new SameSourceComUpdateInvoker(new LinkCollection(group.Links), group.CommonProperties.FullFileName));
                    }
                }
                else if (PresentationWrapper.IsPowerPointFile(group.CommonProperties.FullFileName))
                {
                    invokers.Add(new SameSourceUpdateInvoker(new LinkCollection(group.Links), group.CommonProperties.FullFileName));
                }
                else
                {
                    // The message carries the group's file name, so the log shows which source
                    // could not be classified.
                    throw new System.ArgumentException($"File '{group.CommonProperties.FullFileName}' not recognized as a valid Excel or PowerPoint file type.");
                }
            }

            return invokers;
        }

        #endregion Methods

        #region Data

        /// <summary>
        /// Shared instance created when the type is first used; it keeps no state between Sort
        /// calls.
        /// </summary>
        public static UpdateSorter Instance = new UpdateSorter();

        #endregion Data
    }
}
