/*
 * Rebuilds a link source for a paste from the link information stored on a destination. The stored
 * source type decides whether a RangeLinkSource or a ChartLinkSource is created. Both receive the
 * workbook that the background Excel automator of the current context finds or opens, after the
 * stored path has been resolved by PresentationUtils.GetEffectiveFullFilename.
 */
using System;
using FENDALIO.ExcelWrappers;
using FENDALIO.Interfaces;
using FENDALIO.Linking;
using FENDALIO.Linking.Interfaces;
using MITEZA.Automators;

namespace FENDALIO.ExcelLinking
{
    /// <summary>
    /// The LinkSourceForPasteFactory
    /// </summary>
    public class LinkSourceForPasteFactory
    {
        /// <summary>
        /// Defines the Instance
        /// </summary>
        public static LinkSourceForPasteFactory Instance = new LinkSourceForPasteFactory();

        /// <summary>
        /// The GetLinkSourceFromLinkDestination
        /// </summary>
        /// <param name="linkDestination">The <see cref="ILinkDestination"/></param>
        /// <param name="appFilePath">The <see cref="string"/></param>
        /// <returns>The <see cref="ILinkSource"/></returns>
        public ILinkSource GetLinkSourceFromLinkDestination(ILinkDestination linkDestination, string appFilePath = null)
        {
            switch (linkDestination.LinkInfo.SourceType)
            {
                case SourceType.Range:
                    // Range sources receive a Clone of the workbook wrapper, while chart sources
                    // get the wrapper itself.
                    return new RangeLinkSource(
                        linkDestination.LinkInfo,
                        linkDestination.DestinationType,
                        GetWorkbook(linkDestination.LinkInfo.FullFileName, appFilePath).Clone());

                case SourceType.Chart:
                    return new ChartLinkSource(
                        linkDestination.LinkInfo,
                        linkDestination.DestinationType,
                        GetWorkbook(linkDestination.LinkInfo.FullFileName, appFilePath));
            }

            // Any other source type, such as OtherOfficeDocument, has no Excel source to rebuild
            // and ends here.
            throw new ArgumentOutOfRangeException(linkDestination.LinkInfo.SourceType.ToString() + " not mapped to an ILinkSource");
        }

        /// <summary>
        /// The GetWorkbook
        /// </summary>
        /// <param name="fullFileName">The <see cref="string"/></param>
        /// <returns>The <see cref="ExcelWrappers.Workbook"/></returns>
        private Workbook GetWorkbook(string fullFileName, string appFilePath)
        {
            // appFilePath gives the filename lookup a folder to search when the stored path no
            // longer exists and the current-directory check is enabled.
            var source = PresentationUtils.GetEffectiveFullFilename(fullFileName, appFilePath);
            return BackGroundExcelComAutomator.GetFromContext().GetOrOpenFile(source);
        }
    }
}
