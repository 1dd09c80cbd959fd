/*
 * Rebuilds a link source for updating a linked object from the LinkInfo saved on its destination.
 * Range and Chart links become a RangeLinkSource and a ChartLinkSource respectively. Both are
 * built over the workbook that the background Excel automator of the current context already has
 * open or opens, using the path resolved by PresentationUtils.GetEffectiveFullFilename.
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
    /// The LinkSourceForUpdateFactory
    /// </summary>
    public class LinkSourceForUpdateFactory
    {
        /// <summary>
        /// Defines the Instance
        /// </summary>
        public static LinkSourceForUpdateFactory Instance = new LinkSourceForUpdateFactory();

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
                    // Only the range source gets a cloned workbook wrapper; the chart source uses
                    // the one returned by GetOrOpenFile.
                    return new RangeLinkSource(
                        linkDestination.LinkInfo,
                        linkDestination.DestinationType,
                        GetWorkbook(linkDestination.LinkInfo, appFilePath).Clone());

                case SourceType.Chart:
                    return new ChartLinkSource(
                        linkDestination.LinkInfo,
                        linkDestination.DestinationType,
                        GetWorkbook(linkDestination.LinkInfo, appFilePath));
            }

            // Thrown for every source type other than Range and Chart, so callers need to keep
            // non-Excel links away from this method.
            throw new ArgumentOutOfRangeException(linkDestination.LinkInfo.SourceType.ToString() + " not mapped to an ILinkSource");
        }

        /// <summary>
        /// The GetWorkbook
        /// </summary>
        /// <param name="li">The <see cref="LinkInfo"/></param>
        /// <returns>The <see cref="ExcelWrappers.Workbook"/></returns>
        private Workbook GetWorkbook(LinkInfo li, string appFilePath)
        {
            // The stored full path may be replaced by a cached or relocated one before Excel is
            // asked for the file.
            var source = PresentationUtils.GetEffectiveFullFilename(li.FullFileName, appFilePath);

            return BackGroundExcelComAutomator.GetFromContext().GetOrOpenFile(source);
        }
    }
}
