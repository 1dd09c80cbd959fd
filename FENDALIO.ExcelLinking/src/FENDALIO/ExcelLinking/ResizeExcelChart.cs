/*
 * Resizes a linked Excel chart to the size of a destination image, exports it at that size, and
 * then sets the chart back to the size it had before. ResizeSourceAndExport resolves the chart
 * source into a static field. The private helpers share that field and the saved earlier size, so
 * they only work in the order that method calls them.
 */
using System;
using FENDALIO.Linking;
using FENDALIO.Linking.Interfaces;
using FENDALIO.PowerPointWrappers;
using FENDALIO.Utilities.Graphics;
using MITEZA.Automators;
using FENDALIO.Logging;
using FENDALIO.Interfaces;

namespace FENDALIO.ExcelLinking
{
    public static class ResizeExcelChart
    {
        private static ChartLinkSource linkSource;
        private static ImageInfo sourceSizeBeforeUpdate;

        private static void UpdateExcelChart(ImageInfo destinationImage)
        {
            // UpdateChartToPPtShape returns the chart's size from before the resize. It is stored
            // so the second call can restore it, and that second call overwrites the field again.
            sourceSizeBeforeUpdate = linkSource.UpdateChartToPPtShape(destinationImage.Width, destinationImage.Height);
        }

        private static ChartLinkSource GetChartLinkSource(ILinkDestination destLink, LinkOperation linkOperation)
        {
            ILinkSource linkSource = null;
            try
            {
                if (linkOperation == LinkOperation.Paste)
                {
                    // Paste resolution runs inside a background Excel automation context, which is
                    // disposed when the using block ends.
                    using (BackGroundExcelComAutomator.CreateContext(false))
                    {
                        linkSource = LinkSourceForPasteFactory.Instance.GetLinkSourceFromLinkDestination(destLink);
                    }
                }
                else
                {
                    linkSource = LinkSourceForUpdateFactory.Instance.GetLinkSourceFromLinkDestination(destLink);
                }
                // A source that is not a ChartLinkSource gives null, and so does any logged
                // exception. Either way the caller returns without resizing.
                return linkSource as ChartLinkSource;
            }
            catch (Exception Ex)
            {
                Logger.Default.Error(Ex.Message);
                return null;
            }
        }

        public static void ResizeSourceAndExport(ILinkDestination desLink, ImageInfo destImage, bool maintainDimension = false, LinkOperation linkOperation = LinkOperation.Update)
        {
            linkSource = GetChartLinkSource(desLink, linkOperation);
            if (linkSource == null)
            {
                return;
            }
            UpdateExcelChart(destImage);
            linkSource.Export();
            UpdateExcelChart(sourceSizeBeforeUpdate);
            CleanUp();
        }

        private static void CleanUp()
        {
            linkSource.Dispose();
        }
    }
}
