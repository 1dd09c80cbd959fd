/*
 * Declares disposable wrappers for a chart's category collection, whose Item returns one category
 * with its name and filter flag.
 */
namespace FENDALIO.OfficeWrappers
{
	using System;

	public interface ICategoryCollection: IDisposable
	{

		#region Accessors

		int Count { get; }
		#endregion
		#region Methods

		IChartCategory Item(int Index);
		#endregion
	}

	public interface IChartCategory : IDisposable
	{
		#region Accessors

		bool IsFiltered { get; set; }


		string Name { get; }
		#endregion
	}
}
