/*
 * Wraps a chart's SeriesCollection behind the ISeriesCollection interface and returns each series
 * as an ISeries through SeriesWrapper; CreateWrapper takes a wrapper from the pool when one is
 * free.
 */
#region using

using System;

using FENDALIO.ComWrappers;
using FENDALIO.OfficeWrappers;
using PPT = Microsoft.Office.Interop.PowerPoint;

#endregion

namespace FENDALIO.PowerPointWrappers
{
	public class SeriesCollectionWrapper : ComWrapper<PPT.SeriesCollection>, ISeriesCollection
	{
		#region Constructors
		public static SeriesCollectionWrapper CreateWrapper(PPT.SeriesCollection wrappedObject)
		{
			SeriesCollectionWrapper wrapper = WrapperPoolsManager.GetWrapper(typeof(SeriesCollectionWrapper)) as SeriesCollectionWrapper;
			if (wrapper != null)
				wrapper.Initialize(wrappedObject);
			else
				wrapper = new SeriesCollectionWrapper(wrappedObject);

			return wrapper;
		}

		private SeriesCollectionWrapper (PPT.SeriesCollection wrappedObject) : base (wrappedObject) { }
		#endregion // Constructors

		#region ISeriesCollection Members

		public int Count { get => WrappedObject.Count; }
		public ISeries NewSeries() { return SeriesWrapper.CreateWrapper(WrappedObject.NewSeries()); }

		/// <summary>
		/// Index is zero-based and is shifted up by one for the COM call: Item(0) returns the
		/// collection's first series.
		/// </summary>
		public ISeries Item(int Index)
		{
			return SeriesWrapper.CreateWrapper(WrappedObject.Item(Index + 1)); // Assure that what we're really doing here is zero base
		}
		#endregion
	}
}
