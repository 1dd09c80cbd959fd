using LanbeLio.OfficeFormulas.Functions;
using LanbeLio.OfficeFormulas.Metrics;
using LanbeLio.OfficeFormulas.Parameters;
using LanbeLio.OfficeFormulas.Readers;
using System;
using System.Collections.Generic;

namespace LanbeLio.OfficeFormulas
{
	/// <summary>
	/// The interface that all formulas must implement
	/// </summary>
	public interface IFormula : ICloneable
	{
		/// <summary>
		/// Property retrieving the this formula's ranged address
		/// </summary>
		string Address { get; }

		/// <summary>
		/// The associated functions
		/// </summary>
		BaseFunction[] Functions { get; }

		/// <summary>
		/// All functions
		/// </summary>
		List<BaseFunction> AllFunctions { get; }

		/// <summary>
		/// The associated metric
		/// </summary>
		Metric Metric { get; }

		/// <summary>
		/// Return a copy.
		/// </summary>
		/// <returns>IFormula</returns>
		new IFormula Clone();

		/// <summary>
		/// Return the associated LanbeLioFunction.
		/// </summary>
		/// <returns>LanbeLioFunction</returns>
		LanbeLioFunction GetLanbeLioFunction();

		/// <summary>
		/// Find an element of the formula at the target position.
		/// </summary>
		/// <param name="targetPosition">The character position within the formula.</param>
		/// <returns>The element found or null.</returns>
		FormulaElement FindElementAt(int targetPosition);

		/// <summary>
		/// Get the associated tokens.
		/// </summary>
		ICollection<IFormulaToken> Tokens { get; }

		/// <summary>
		/// Return the function as a formatted string.
		/// </summary>
		/// <param name="useEnglishCulture">If true, use the English culture.</param>
		/// <returns>A string representation of the function.</returns>
		string ToString(bool useEnglishCulture);

    }
}
