/*
 * Turns a formula and a function signature, bound together through a WPF multi-binding, into the
 * display string that the signature builds from the formula's function. Converting back is not
 * supported.
 */
using System;
using System.Windows.Data;
using System.Globalization;

namespace LanbeLio.OfficeFormulas.Builder.Converters
{
	/// <summary>
	/// Converts the IFormula and IFunctionSignature objects to a string grid formula
	/// </summary>
	public class FormulaConverter : IMultiValueConverter
	{
		public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
		{
			IFormula formula = values[0] as IFormula;
			IFunctionSignature functionSignature = values[1] as IFunctionSignature;

			// If either value is missing or of the wrong type, Binding.DoNothing leaves the target
			// as it is instead of showing an empty result.
			if (formula == null || functionSignature == null)
			{
				return Binding.DoNothing;
			}

			return functionSignature.GetDisplayString(formula.GetLanbeLioFunction());
		}

		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
