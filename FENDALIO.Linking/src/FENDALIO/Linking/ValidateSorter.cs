namespace FENDALIO.Linking
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using MITEZA.Automators;
    using FENDALIO.Linking.Interfaces;
    using FENDALIO.Linking.Validators;
    using FENDALIO.PowerPointWrappers;
    using FENDALIO.ExcelWrappers;
    using MITEZA.Utilities;

    public class ValidateSorter
    {
        #region "Internal Elements"

        [SuppressMessage("GlobalMarshalBoundObjects", "CA1707",
            Justification = "InternalFundamental UnitTest Class.")]
        public Dictionary<string, bool> FilesWithOpenOrClosedStatus;

        #endregion

        #region "Singleton"
        /*
		 * This class is a singleton.  Please avoid directly coupling to this class.
		 * In order to decouple from the concrete class, this field has
		 * been made public.
		 */
        // ReSharper disable RedundantNameQualifier - avoid directly coupling to this class
        public static ValidateSorter Instance = new ValidateSorter();
        // ReSharper restore RedundantNameQualifier

        /// <summary>
        /// Initializes a new instance of the ValidateSorter class
        /// </summary>
        private ValidateSorter() { }
        #endregion

        #region "public methods"
        /// <summary>
        /// Sorts a list of links into a set of IValidateInvoker derived objects that can then be used to execute
        /// a validation action on a list of Link instances.
        /// </summary>
        /// <param name="linksToSort"></param>
        /// <returns></returns>
        public List<IValidateInvoker> Sort(List<ILinkDestination> linksToSort)
        {
            return Sort(linksToSort, (Action<ILinkDestination>)null);
        }

        /// <summary>
        /// Sorts a list of links into a set of IValidateInvoker derived objects that can then be used to execute
        /// a validation action on a list of Link instances.
        /// </summary>
        /// <param name="linksToSort"></param>
        /// <param name="validateAction"></param>
        /// <returns></returns>
        public List<IValidateInvoker> Sort(List<ILinkDestination> linksToSort, Action<ILinkDestination> validateAction)
        {
            // Groups links by source file so that each file gets one invoker.
            var sortedLinks = from link in linksToSort.Cast<ILinkDestination>()
                              group link by link.LinkInfo.FullFileName
                                  into g
                                  select new { FullFileName = g.Key, Links = g };

            var updateInvokers = new List<IValidateInvoker>();
            // Replaced on every Sort call, so it only describes the most recent sort.
            FilesWithOpenOrClosedStatus = new Dictionary<string, bool>();
            foreach (var s in sortedLinks)
            {
                if (Workbook.IsExcelWorkbookFile(s.FullFileName))
                {                    
                    var isOpen = false;
                    if (OfficeAutomator.IsFileOpen(s.FullFileName))
                    {
                        isOpen = true;
                        updateInvokers.Add(new SameSourceComValidateInvoker(new LinkCollection(s.Links), validateAction));
                    }
                    else
                    {                        
                        // Here the file was already found closed, so this repeated check normally
                        // gives false as well.
                        isOpen = OfficeAutomator.IsFileOpen(s.FullFileName);
                        if (CloudFileHelper.IsCloudPath(s.FullFileName) && !isOpen)
                        {
                            BackGroundExcelComAutomator.GetFromContext().DisablePluginForUpdate();
                        }                        
                        //Will use Excel com call to get the links updated, but will not get the value updated
                        updateInvokers.Add(new SameSourceComValidateInvoker(new LinkCollection(s.Links), validateAction));                                               
                    }
                    FilesWithOpenOrClosedStatus.Add(s.FullFileName, isOpen);
                }
                else if (PresentationWrapper.IsPowerPointFile(s.FullFileName))
                {
                    updateInvokers.Add(new SameSourceValidateInvoker(new LinkCollection(s.Links), validateAction));
                }
                else
                {
                    // Any file that is neither a workbook nor a presentation stops the whole sort
                    // with an ArgumentException.
                    throw new ArgumentException(string.Format(
                        "File '{0}' not recognized as a valid Excel or PowerPoint file type.", s.FullFileName));
                }
            }

            return updateInvokers;
        }
        #endregion
    }
}
