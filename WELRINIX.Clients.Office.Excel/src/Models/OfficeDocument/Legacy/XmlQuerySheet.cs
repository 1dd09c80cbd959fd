#region

using System;
using System.Text;
using Microsoft.Office.Interop.Excel;
using WELRINIX.Clients.Office.Common;
using WELRINIX.Clients.Office.Common.Models;
using WELRINIX.Clients.Office.Common.Models.ProductQuery.Functions;
using WELRINIX.Clients.Office.Common.Models.ProductQuery.Functions.PersistedQueries;
using WELRINIX.Clients.Office.Common.Proxies;
using WELRINIX.Clients.Office.Common.Utilities;
using WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions.PersistedQueries;

#endregion

namespace WELRINIX.Clients.Office.Excel.Models.OfficeDocument.Legacy
{
    /// <summary>
    ///     Represents a Hidden Xml Query Sheet in a workbook.
    /// </summary>
    internal class XmlQuerySheet : QuerySheetBase
    {
        /// <summary>
        /// The limit on characters in a single Excel cell text, used here as the size of one
        /// segment.
        /// </summary>
        private const short MaxXlStringCharLength = 32767;
        private const string LegacyEmbeddedXmlQuerySheetName = "___snlqueryparms2";

        /// <summary>
        ///     Initializes a new instance of <see cref="XmlQuerySheet" /> class.
        /// </summary>
        public XmlQuerySheet(ReferenceCountingProvider<OfficeModel> officeModelProvider, string workbookFullName) :
            base(officeModelProvider, workbookFullName)
        {
        }

        /// <summary>
        ///     Finalizes this instance.
        /// </summary>
        ~XmlQuerySheet()
        {
            Dispose(false);
            // Calling this inside the finalizer has no effect because finalization is already
            // under way.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        ///     Gets the query from the embedded query sheet.
        /// </summary>
        public override IPersistedQuery GetQuery(string queryName, bool throwException = true)
        {
            var queryRange = GetQueryRow(queryName, false);
            if (queryRange == null)
            {
                return null;
            }

            try
            {
                // The third cell holds the number of segments; the segments follow from the fourth
                // column on, one comment per cell. A blank count converts to 0, which leads to the
                // malformed case below.
                int querySegmentCount = Convert.ToInt32(queryRange.Cells[1, 3].Value);

                // Pre-sizes the builder for full segments, e.g. 3 segments reserve 98,301
                // characters.
                var queryBuilder = new StringBuilder(querySegmentCount * MaxXlStringCharLength);
                for (var i = 0; i < querySegmentCount; i++)
                {
                    var queryCell = queryRange.Cells[1, 4 + i];
                    Comment queryComment = queryCell.Comment;
                    // Cells without a comment are skipped, so a gap in the segments silently joins
                    // the parts on either side.
                    if (queryComment != null)
                    {
                        queryBuilder.Append(queryComment.Text());
                    }
                }

                // Only this case respects throwException; the exception thrown here is passed on
                // to the caller.
                if (queryBuilder.Length == 0)
                {
                    if (throwException)
                    {
                        throw new MalformedEmbeddedQueryException("Malformed embedded query.");
                    }

                    return null;
                }

                return new TextExcelWorkbookPersistedQuery(PersistedQueryFormat.Xml, queryName, queryBuilder.ToString());
            }
            catch (MalformedEmbeddedQueryException)
            {
                throw;
            }
            catch (Exception exc)
            {
                exc.HandleException(true);
            }

            return null;
        }

        public override Worksheet GetQuerySheet()
        {
            return GetQuerySheet(LegacyEmbeddedXmlQuerySheetName);
        }

        /// <summary>
        ///     Releases all resources used by this <see cref="XmlQuerySheet" />.
        /// </summary>
        /// <param name="disposing">
        ///     A Boolean value that indicates whether this method is being called due to a call to Dispose.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
    }
}
