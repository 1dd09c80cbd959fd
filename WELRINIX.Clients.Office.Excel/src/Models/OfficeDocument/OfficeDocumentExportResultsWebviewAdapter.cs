using WELRINIX.Clients.Office.Common.Dispose;
using System;
using System.Runtime.InteropServices;
using System.Runtime.Remoting;
using ComDefaultInterface = System.Runtime.InteropServices.ComDefaultInterfaceAttribute;
using ComSourceInterfaces = System.Runtime.InteropServices.ComSourceInterfacesAttribute;
using DispIdAttribute = System.Runtime.InteropServices.DispIdAttribute;
using InterfaceTypeAttribute = System.Runtime.InteropServices.InterfaceTypeAttribute; 
using ClassInterface = System.Runtime.InteropServices.ClassInterfaceAttribute;
using ClassInterfaceType = System.Runtime.InteropServices.ClassInterfaceType;
using CoClassAttribute = System.Runtime.InteropServices.CoClassAttribute;
using MethodImplAttribute = System.Runtime.CompilerServices.MethodImplAttribute;
using MethodImplOptions = System.Runtime.CompilerServices.MethodImplOptions;

namespace WELRINIX.Clients.Office.Excel.Models.OfficeDocument
{
    /// <summary>
    /// Export results for page scripts. Unlike the other adapters this one does its own IDisposable
    /// with a finalizer, because it has to release the COM reference it holds.
    /// </summary>
    [ComVisible(true)]
    [ClassInterfaceAttribute(ClassInterfaceType.None)]
    [ComSourceInterfacesAttribute(typeof(IOfficeDocumentExportResultsWebviewAdapter))]
    public class OfficeDocumentExportResultsWebviewAdapter : IOfficeDocumentExportResultsWebviewAdapter, IDisposable
    {
        private bool disposed;
        private IOfficeDocumentExportResults results;

        /// <summary>
        /// Initializes a new instance of the <see cref="OfficeDocumentExportResultsWebviewAdapter"/> class.
        /// </summary>
        /// <param name="results">The export results.</param>
        public OfficeDocumentExportResultsWebviewAdapter(IOfficeDocumentExportResults results)
        {
            this.results = results;
        }

        /// <summary>
        /// Gets the amount of items defined in the object.
        /// </summary>
        public int Count
        {
            get { return results.Count; }
        }

        /// <summary>
        /// Indicates whether the result at the specified with the given index refers to a range in the document.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns><c>True</c> if the result refers to a range, <c>false</c> if it refers to a single cell or value.</returns>
        public bool IsRange(int index)
        {
            return results.IsRange(index);
        }

        /// <summary>
        /// Gets the result value with the specified with the given index.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns>The result value.</returns>
        public IOfficeDocumentCellWebviewAdapter GetResult(int index)
        {
            // Results that are not cells, such as plain values, come back as null here. They are
            // not passed through.
            var cell = results.GetResult(index) as IOfficeDocumentCell;
            if(cell != null)
            {
                return new OfficeDocumentCellWebviewAdapter(cell);
            }
            return null;
        }

        /// <summary>
        /// Gets the result value with the specified with the given index.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns>The result value.</returns>
        public IOfficeDocumentCellWebviewAdapter GetResultAsCell(int index)
        {
            // GetResult already returns this adapter type or null, so the cast only changes the
            // static type.
            return GetResult(index) as OfficeDocumentCellWebviewAdapter;
        }
        
        /// <summary>
        /// Merges the results if the results are a range.
        /// </summary>
        /// <returns>The merged result range as a single item.</returns>
        public IOfficeDocumentCellWebviewAdapter MergeRangeResults()
        {
            // Null from the wrapped results gives a null result, not an empty adapter.
            var documentCell = results.MergeRangeResults();
            if (documentCell == null)
            {
                return null;
            }
            return new OfficeDocumentCellWebviewAdapter(documentCell);
        }

        /// <inheritdoc />
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            // Makes a repeated Dispose, including the finalizer call after an explicit dispose, a
            // no-op.
            if (disposed)
            {
                return;
            }

            try
            {
                if (results != null)
                {
                    // Only a COM object gets released. A plain managed results object is simply
                    // dropped and never has Dispose called on it.
                    if (Marshal.IsComObject(results))
                    {
                        // The wrapped object is disposed only when this holds the last
                        // runtime-callable-wrapper reference, just before that reference is
                        // released. While other references remain, only this reference is released.
                        var unknown = Marshal.GetIUnknownForObject(results);
                        try
                        {
                            Marshal.GetObjectForIUnknown(unknown);
                        }
                        finally
                        {
                            Marshal.Release(unknown);
                        }
                        try
                        {
                            if (Marshal.ReleaseComObject(results) == 1)
                            {
                                results.Dispose();
                            }
                        }
                        finally
                        {
                            Marshal.ReleaseComObject(results);
                        }
                    }
                    results = null;
                }

                // Set only when nothing threw. After a RemotingException, disposed stays false and
                // the next call tries again.
                disposed = true;
            }
            catch (RemotingException)
            {
            }
        }

        /// <inheritdoc />
        ~OfficeDocumentExportResultsWebviewAdapter()
        {
            // Also runs on the finalizer thread. The disposing flag is ignored, so the COM release
            // happens there too.
            Dispose(false);
        }
    }
}
