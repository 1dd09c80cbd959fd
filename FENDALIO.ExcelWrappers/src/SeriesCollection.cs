/*
 * Wraps an Excel series collection behind a zero-based API, adding one to every index before
 * calling COM's Item. It hands out new Series wrappers for item access and for newly created
 * series. It is enumerable through ComWrapperEnumerator, which receives the collection itself.
 */
using System.Collections.Generic;
using FENDALIO.ComWrappers;
using FENDALIO.OfficeWrappers;

namespace FENDALIO.ExcelWrappers
{
    /// <summary>
    /// Excel application object class wrapper for COM interop
    /// </summary>
    public class SeriesCollection : ComWrapper<Microsoft.Office.Interop.Excel.SeriesCollection>, ISeriesCollection, IEnumerableComWrapper<Series>, IEnumerable<Series>
    {
        /// <summary>
        /// Reuses a pooled wrapper through Initialize when one is available, otherwise constructs a
        /// new one.
        /// </summary>
        public static SeriesCollection CreateWrapper(Microsoft.Office.Interop.Excel.SeriesCollection wrappedObject)
        {
            var wrapper = WrapperPoolsManager.GetWrapper(typeof(SeriesCollection)) as SeriesCollection;
            if (wrapper != null)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new SeriesCollection(wrappedObject);
            }
            return wrapper;
        }

        private SeriesCollection(Microsoft.Office.Interop.Excel.SeriesCollection wrappedObject) : base(wrappedObject) { }

        public int Count        
        {
            get 
            {
                return WrappedObject.Count;
            }
        }        

        /// <summary>
        /// Zero-based, so p of 0 fetches COM item 1; Item and the explicit indexer use the same
        /// mapping.
        /// </summary>
        public ISeries ElementAt(int p)
        {
            return Series.CreateWrapper(WrappedObject.Item(p + 1));
        }

        /// <summary>
        /// Adds a new series through COM and wraps it.
        /// </summary>
        public ISeries NewSeries()
        {
            return Series.CreateWrapper(WrappedObject.NewSeries());
        }

        public ISeries Item(int Index)
        {
            return Series.CreateWrapper(WrappedObject.Item(Index+1));
        }

        
        public System.Collections.Generic.IEnumerator<Series> GetEnumerator()
        {
            return new ComWrapperEnumerator<Series>(this);
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        /// <summary>
        /// Explicit implementation, reachable only through IEnumerableComWrapper&lt;Series&gt;. It
        /// returns the concrete Series type rather than ISeries.
        /// </summary>
        Series IEnumerableComWrapper<Series>.this[int Index]
        {
            get
            {
                return Series.CreateWrapper(WrappedObject.Item(Index + 1));
            }
        }

        
    }
}
