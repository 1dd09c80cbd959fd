using WELRINIX.Clients.Office.Common.Dispose;
using System;
using System.Runtime.InteropServices;
using System.Runtime.Remoting;
using ComDefaultInterface = System.Runtime.InteropServices.ComDefaultInterfaceAttribute;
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
    /// COM-visible export results with a fixed Guid. It releases its COM reference on dispose or
    /// finalization, and callers are expected to dispose it when they are done.
    /// </summary>
    [ComVisible(true)]
    [Guid("A48D2C7C-099A-40E4-8341-57163F59F533")]
    [ClassInterfaceAttribute(ClassInterfaceType.None)]
    [ComDefaultInterfaceAttribute(typeof(IOfficeDocumentExportResultsAdapter))]
    public class OfficeDocumentExportResultsAdapter : IOfficeDocumentExportResultsAdapter, IDisposable
    {
        private bool disposed;
        private IOfficeDocumentExportResults results;

        /// <summary>
        /// Initializes a new instance of the <see cref="OfficeDocumentExportResultsAdapter"/> class.
        /// </summary>
        /// <param name="results">The export results.</param>
        public OfficeDocumentExportResultsAdapter(IOfficeDocumentExportResults results)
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
        public object GetResult(int index)
        {
            // Cell results are wrapped and all other results go back to the caller unchanged.
            var result = results.GetResult(index);
            var cell = result as IOfficeDocumentCell;
            if(cell != null)
            {
                return new OfficeDocumentCellAdapter(cell);
            }
            return result;
        }

        /// <summary>
        /// Merges the results if the results are a range.
        /// </summary>
        /// <returns>The merged result range as a single item.</returns>
        public object MergeRangeResults()
        {
            // Null from the wrapped results is passed on as null instead of an empty adapter.
            var documentCell = results.MergeRangeResults();
            if (documentCell == null)
            {
                return null;
            }
            return new OfficeDocumentCellAdapter(documentCell);
        }

        /// <inheritdoc />
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            // A guard against a second release, for example from the finalizer after an explicit
            // Dispose.
            if (disposed)
            {
                return;
            }

            try
            {
                if (results != null)
                {
                    // Managed results are neither released nor disposed. They are only
                    // dereferenced.
                    if (Marshal.IsComObject(results))
                    {
                        // The wrapped object is disposed only when this release drops the
                        // runtime-callable-wrapper count to zero. If references remain, only this
                        // one is released.
                        IntPtr unknown = Marshal.GetIUnknownForObject(results);
                        try
                        {
                            if (Marshal.ReleaseComObject(results) == 0)
                            {
                                var last = (IOfficeDocumentExportResults)Marshal.GetObjectForIUnknown(unknown);
                                last.Dispose();
                                Marshal.ReleaseComObject(last);
                            }
                        }
                        finally
                        {
                            Marshal.Release(unknown);
                        }
                    }
                    results = null;
                }

                // Not reached when a RemotingException is thrown, so a later call retries the
                // release.
                disposed = true;
            }
            catch (RemotingException)
            {
            }
        }

        /// <inheritdoc />
        ~OfficeDocumentExportResultsAdapter()
        {
            // The finalizer repeats the same release, whatever the disposing flag says.
            Dispose(false);
        }
    }
}
