/*
 * A date picker display whose default, start and end dates arrive as strings and are parsed into
 * nullable dates only when first read. Each date getter caches its result behind a flag, so later
 * changes to the string are not seen. A string is either a whole-number day offset from the
 * current local time or an en-US date; anything else yields null.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace LanbeLio.OfficeFormulas.Builder.Models.Controls
{
	[Serializable]
	[DataContract]
	public class DatePickerDisplay : BaseDisplay
	{
		/// <summary>
		/// Exact formats tried in order. M/d/yyyy also accepts a single-digit month and day.
		/// </summary>
		private static readonly string[] DATE_FORMATS = new[] { "MM/dd/yyyy", "M/d/yyyy" };
		private static readonly CultureInfo EN_US = new CultureInfo("en-US");

		private DateTime? _defaultDate;
		/// <summary>
		/// Marks whether the matching date has been parsed. A null result is also cached once the
		/// flag is set.
		/// </summary>
		private bool _isDefaultDateSet;

		private DateTime? _startDate;
		private bool _isStartDateSet;

		private DateTime? _endDate;
		private bool _isEndDateSet;

		public DatePickerDisplay()
		{}

		public DatePickerDisplay(ControlDisplayId id,
		                         string defaultDateInfo,
		                         string startDateInfo,
		                         string endDateInfo)
			: base(id)
		{
			_isDefaultDateSet = false;
			_isStartDateSet = false;
			_isEndDateSet = false;

			DefaultDateInfo = defaultDateInfo;
			StartDateInfo = startDateInfo;
			EndDateInfo = endDateInfo;
		}

		[DataMember(Order = 1)]
		public string StartDateInfo { get; set; }

		public DateTime? StartDate
		{
			get
			{
				// Parses only once, so an offset such as "5" is fixed to five days after the first
				// read, not after each read.
				if (!_isStartDateSet)
				{
					_startDate = ParseDateInfo(StartDateInfo);
					_isStartDateSet = true;
				}

				return _startDate;
			}
		}

		[DataMember(Order = 2)]
		public string EndDateInfo { get; set; }

		public DateTime? EndDate
		{
			get
			{
				if (!_isEndDateSet)
				{
					_endDate = ParseDateInfo(EndDateInfo);
					_isEndDateSet = true;
				}

				return _endDate;
			}
		}

		[DataMember(Order = 3)]
		public string DefaultDateInfo { get; set; }

		public DateTime? DefaultDate
		{
			get
			{
				if (!_isDefaultDateSet)
				{
					_defaultDate = ParseDateInfo(DefaultDateInfo);
					_isDefaultDateSet = true;
				}

				return _defaultDate;
			}
		}

		private DateTime? ParseDateInfo(string info)
		{
			DateTime? value = null;

			if (!string.IsNullOrEmpty(info))
			{
				Int32 offsetDays;
				DateTime dateValue;

				// The integer check runs first; "-30" gives the current local time minus 30 days,
				// keeping the time of day. Text with slashes fails it and falls through to the
				// date formats.
				if (Int32.TryParse(info, NumberStyles.Integer, EN_US, out offsetDays))
				{
					//an integer parsed
					value = DateTime.Now.AddDays(offsetDays);
				}
				else if (DateTime.TryParseExact(info, 
												DATE_FORMATS, 
												EN_US, 
												DateTimeStyles.None, 
												out dateValue))
				{
					//a full date with format sent down parsed
					value = dateValue;
				}
			}

			// Null for null, empty or unparseable text.
			return value;
		}
	}
}
