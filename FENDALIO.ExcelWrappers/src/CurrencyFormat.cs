using System;
using System.Globalization;

namespace FENDALIO.ExcelWrappers
{
	/// <summary> 
	/// Used to attach a CurrencyFormat to Excel Fonts so that the display of their numbers will
	/// appear in the specified CurrencySymbol for their culture.
	/// </summary>
	public class CurrencyFormat
	{
		#region variables
		//member variables
		private string lcid;
		private string symbol;
		private string cultureName;
		private CurrencyFormatSpecialType specialType;
		#endregion variables


		#region props
		/// <summary>
		/// Culture.LCID
		/// </summary>
		public string LCID
		{
			get { return this.lcid; }
			set { this.lcid = value; }
		}


		/// <summary>
		/// The Symbol for the Culture.
		/// </summary>
		public string Symbol
		{
			get { return this.symbol; }
			set { this.symbol = value; }
		}

		/// <summary>
		/// The Name of the Cultured the LCID was taken from.
		/// </summary>
		public string CultureName
		{
			get { return this.cultureName; }
			set { this.cultureName = value; }
		}

		/// <summary>
		/// Special Cases of CurrencyFormat that dont use a Cultures Symbol and LCID.  These are kept
		/// seperated because there is additional logic like checking for null pointers that branch
		/// depending on identifying which CaseType it is.
		/// </summary>
		public CurrencyFormatSpecialType SpecialType
		{
			get { return this.specialType; }
			set { this.specialType = value; }
		}

		#endregion props


		#region constructors
		/// <summary>
		/// Base Constructor for when any property will be set after instantiation.
		/// </summary>
		public CurrencyFormat()
		{
			// a New instance of CurrencyFormat is by default the regular kind of currency format
			// for the current culture.  This is what that state looks like.
			//
			this.specialType = CurrencyFormatSpecialType.RegularFormat;
		}

		/// <summary>
		/// A Skip Or None Type CurrencyFormat.
		/// </summary>
		/// <param name="type"></param>
		public CurrencyFormat(CurrencyFormatSpecialType type)
		{
			this.specialType = type;
		}

		/// <summary>
		/// A CurrencyFormat fully composed from a culture.
		/// </summary>
		public CurrencyFormat(CultureInfo ci)
		{
			// The LCID is stored as lowercase hex, e.g. 1033 becomes "409".
			this.specialType = CurrencyFormatSpecialType.RegularFormat;
			this.lcid = ci.LCID.ToString("x");
			this.symbol = ci.NumberFormat.CurrencySymbol;
			this.cultureName = ci.DisplayName;
		}
		#endregion constructors

		/// <summary>
		/// The String that represents this CurrencyFormat in Excel ready to be inserted into an Excel Cell.
		/// </summary>
		public string ExcelFormat
		{
			get
			{
				switch (specialType)
				{
					case CurrencyFormatSpecialType.RegularFormat:
						// Produces a bracketed locale token, e.g. symbol "$" with lcid "409" gives
						// "[$$-409]". A null lcid throws NullReferenceException from ToUpper.
						return "[$" + this.symbol + "-" + this.lcid.ToUpper() + "]";

					// Skip and None both add no format text; they differ only in display.
					case CurrencyFormatSpecialType.Skip:
						return "";

					case CurrencyFormatSpecialType.None:
						return "";

					default:
						{
							// This is reached only when the enum value has no case here, so any
							// new enum member needs a branch both here and in display.
							throw new System.ArgumentException("You have not Implimented all cases of the CurrencyFormatSpecialType Enum. Go Back and Fix it.");
						}
				}
			}
		}

		/// <summary>
		/// The String to display next to instances of CurrencyFormat.
		/// </summary>
		public string display
		{
			get
			{
				switch (specialType)
				{
					case CurrencyFormatSpecialType.RegularFormat:
						return this.symbol + " " + this.cultureName;

					case CurrencyFormatSpecialType.Skip:
						return "Skip";

					case CurrencyFormatSpecialType.None:
						return "None";

					default:
						{
							throw new System.ArgumentException("You have not Implimented all cases of the CurrencyFormatSpecialType Enum. Go Back and Fix it.");
						}
				}
			}
		}

		/// <summary>
		/// Equality compares only lcid and specialType; symbol and cultureName are ignored, so two
		/// formats with the same LCID and different symbols count as equal.
		/// </summary>
		public override bool Equals(object obj)
		{
			CurrencyFormat other = obj as CurrencyFormat;
			if (other != null && (other.lcid == this.lcid) && (other.specialType == this.specialType))
				return true;
			else
				return false;

		}

		public override int GetHashCode()
		{
			// The hash combines the same two fields as Equals, so equal objects get equal hashes;
			// a null lcid contributes nothing.
			int retVal = (int)this.specialType;
			if (lcid != null)
				retVal = retVal ^ lcid.GetHashCode();

			return retVal;
		}
	}
}
