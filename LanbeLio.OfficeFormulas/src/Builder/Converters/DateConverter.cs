using System;
using System.Globalization;
using System.Windows.Data;

namespace LanbeLio.OfficeFormulas.Builder.Converters
{
	/// <summary>
	/// Converts a parameter's date, held as a DateTime or as text, to the date a DatePicker shows,
	/// and back to the type the parameter holds.
	/// </summary>
	public class DateConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (value is DateTime)
				return (DateTime?)(DateTime)value;

			DateTime parsed;
			var text = value as string;
			if (!string.IsNullOrEmpty(text) && DateTime.TryParse(text, culture, DateTimeStyles.None, out parsed))
				return (DateTime?)parsed;
			return null;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			var date = value as DateTime?;
			if (targetType == typeof(string))
				return date.HasValue ? date.Value.ToString("d", culture) : string.Empty;
			return date;
		}
	}
}
