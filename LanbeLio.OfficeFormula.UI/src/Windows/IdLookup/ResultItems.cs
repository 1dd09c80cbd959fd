using System;
using System.Globalization;
using System.Xml.Linq;
using LanbeLio.Client.Net;

namespace LanbeLio.OfficeFormula.UI.Windows.IdLookup
{
	/// <summary>
	/// Index-style result carrying component count and sector type; both may be absent.
	/// </summary>
	public class AggregateResultItem : IdLookupResultItem
	{
		public int? ComponentCount { get; set; }

		public string SectorTypeName { get; set; }

		public AggregateResultItem(XElement result) : base(result)
		{
			ComponentCount = (int?)result.Attribute("componentCount");
			SectorTypeName = (string)result.Attribute("sectorTypeName");
		}
	}
	public class BasicExchangeResultItem : IdLookupResultItem
	{
		public string Ticker { get; set; }

		public string Exchange { get; set; }

		public BasicExchangeResultItem(XElement result) : base(result)
		{
			// The service may send either lower- or upper-case attribute names, so the lower-case
			// one wins when both exist.
			Ticker = (string)result.Attribute("ticker") ?? (string)result.Attribute("Ticker");
			Exchange = (string)result.Attribute("exchange") ?? (string)result.Attribute("Exchange");
		}
		
		/// <summary>
		/// This method is meant to be overridden by derived classes and implemented as appropriate
		/// It returns a list view cell value for presenting an IdLookup result item tagged with ticker and
		/// exchange attributes
		/// </summary>
		/// <returns>Concatenated values of exchange and ticker if both defined, otherwise one of the value (if defined) or default value: base.GetPrimaryTickerDisplay()</returns>
		public override string GetPrimaryTickerDisplay()
		{
			// A ticker is required; without one nothing is shown, even if an exchange exists.
			if (string.IsNullOrEmpty(Exchange) && string.IsNullOrEmpty(Ticker))
				return null;
			else if (!string.IsNullOrEmpty(Exchange) && string.IsNullOrEmpty(Ticker))
				return null;

			// For example exchange "NYSE" and ticker "ABC" give "NYSE:ABC"; with no exchange only
			// "ABC" is shown.
			return string.IsNullOrEmpty(Exchange) ? Ticker : Exchange + ":" + Ticker;
		}
	}

	/// <summary>
	/// Contains data for a commodity result item
	/// </summary>
	public class CommodityResultItem : BasicExchangeResultItem
	{
		public CommodityResultItem(XElement x) : base(x) {}
	}

	/// <summary>
	/// Contains data for a company result item
	/// </summary>
	public class CompanyResultItem : BasicExchangeResultItem, ITearsheetResultItem
	{
		public CompanyResultItem(XElement result) : base(result)
		{
			// tid is required; a missing attribute makes the cast throw, aborting the whole result
			// list.
			TID = (int)result.Attribute("tid");
			LastPEO = (DateTime?)result.Attribute("lpe");
		}


		/// <summary>
		/// Most recently updated date
		/// </summary>
		public DateTime? LastPEO { get; set; }

		/// <summary>
		/// Gets the name of the tearsheet that gets opened when this object is selected in the dialog
		/// </summary>
		public string TemplateName { get { return LookupTemplateFromFormulaRefData(); } }

		/// <summary>
		/// Template id associated with this object
		/// </summary>
		public int TID { get; set; }

		/// <summary>
		/// Uses the formulaRefData XML file to lookup the template name associated
		/// to the passed in tearsheet ID
		/// </summary>
		/// <returns>Tearsheet name</returns>
		private string LookupTemplateFromFormulaRefData()
		{
			// Looked up on every read of TemplateName; a tid with no matching template node makes
			// templateNode null and this throws.
			var refData = Client.RefDataManager.Default.GetRefData<System.Xml.XmlDocument>(Client.RefDataType.FormulaXml);
			
			// Select the appropriate template node
			var templateNode = refData.SelectSingleNode("//Template[@tid='" + TID + "']");
			var templateAttribute = templateNode.Attributes.GetNamedItem("name");
			return templateAttribute.Value;
		}
	}

	/// <summary>
	/// Contains data for a index result item
	/// </summary>
	public class IndexResultItem : BasicExchangeResultItem
	{
		public IndexResultItem(XElement result) : base(result)
		{
		}
	}

	public class MarketViewResultItem : BasicExchangeResultItem
	{
		public MarketViewResultItem(XElement result) : base(result)
		{
			// A "~" prefix is added to a non-empty ticker, so "ABC" is shown as "~ABC"; an empty
			// ticker stays as it is.
			if (!string.IsNullOrEmpty(Ticker))
				Ticker = "~" + Ticker;

			CreatedBy = (string)result.Attribute("lastUpdatedBy");
			LastUpdated = (DateTime?)result.Attribute("lastUpdatedDateTime");
			WeightType = (int?)result.Attribute("weightType");
		}

		public int? WeightType { get; set; }
		public string CreatedBy { get; set; }
		public DateTime? LastUpdated { get; set; }
	}
	public class PortfolioResultItem : BasicExchangeResultItem
	{
		public PortfolioResultItem(XElement result) : base(result)
		{
			if (!string.IsNullOrEmpty(Ticker))
				Ticker = "~" + Ticker;

			CreatedBy = (string) result.Attribute("lastUpdatedBy");
			LastUpdated = (DateTime?) result.Attribute("lastUpdatedDateTime");
			UserPortfolioId = (string) result.Attribute("userPortfolioId");
		}

		public string UserPortfolioId { get; set; }
		public string CreatedBy { get; set; }
		public DateTime? LastUpdated { get; set; }

	}
	/// <summary>
	/// Contains data for a security result item
	/// </summary>
	public class SecurityResultItem : BasicExchangeResultItem
	{
		public SecurityResultItem(XElement result) : base(result)
		{
			// SecurityType prefers SecurityType over TradingItemTypeName, but the ISO code is
			// appended whenever TradingItemTypeName exists, e.g. "Bond (USD)".
			string tradingItemType = (string)result.Attribute("TradingItemTypeName");
			SecurityType = (string)result.Attribute("SecurityType") ?? tradingItemType;
			if (tradingItemType != null)
				SecurityType += " (" + (string)result.Attribute("ISOCode") + ")";

			Name = (string)result.Attribute("SecurityName") ?? (string)result.Attribute("CompanyName");

			string maturityDate = (string)result.Attribute("MaturityDate");

			// Only a date in invariant M/d/yyyy form is kept, and it is then also appended to the
			// name in its raw text.
			if (!string.IsNullOrEmpty(maturityDate))
			{
				DateTime matDate;
				if (DateTime.TryParseExact(maturityDate, "M/d/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out matDate))
				{
					MaturityDate = matDate;
					Name += " " + maturityDate;
				}
			}
			// TradingItemId replaces the ciqid-based id and is required; the identifier becomes
			// "IQT" plus it, e.g. 42 gives "IQT42".
			ObjectId = (int)result.Attribute("TradingItemId");
			Identifier = "IQT" + ObjectId;

			SecurityName = Name;
		}

		/// <summary>
		/// Distinguish securities as Common Stock, Preferred Stock, Units, etc at the company level
		/// </summary>
		public string SecurityType { get; private set; }

		/// <summary>
		/// Optional, populated for Fixed and Floating Rate Securities
		/// </summary>
		public DateTime? MaturityDate { get; set; }

		public string SecurityName { get; set; }
	}
	/// <summary>
	/// Contains data for a transaction result item
	/// </summary>
	public class TransactionResultItem : IdLookupResultItem
	{
		/// <summary>
		/// Uses the parameterless base constructor, so no ciqid or idprefix is read; ObjectId comes
		/// from TransactionID, which is required.
		/// </summary>
		public TransactionResultItem(XElement result)
		{
			Name = (string)result.Attribute("TargetCompanyName");
			BuyerCompanyName = (string)result.Attribute("BuyerCompanyName");
			AnnouncedDate = (string)result.Attribute("AnnouncedDate");
			SellerCompanyName = (string)result.Attribute("SellerCompanyName");
			TransactionTypeName = (string)result.Attribute("TransactionTypeName");
			TransactionSize = (string)result.Attribute("TransactionSize");
			ObjectId = (int)result.Attribute("TransactionID");
			string regDate = (string)result.Attribute("RegistrationFiledDate");
			// When present, the registration filing date replaces the announced date, in both the
			// text and the typed value.
			if (regDate != null)
				AnnouncedDate = regDate;
			PrimaryFeature = (string)result.Attribute("PrimaryFeature");
			SecuritiesOffered = (string)result.Attribute("SecuritiesOffered");
			Identifier = "IQTR" + ObjectId;

			// Entreprise Pro puts out dates as M/d/yyyy, but it does not subscribe to culture "en-US"
			DateTime awkwardDate;
			// Accepts full dates, month-year or year only; "3/2010" parses as March 1, 2010, and
			// text that does not parse leaves the typed value null.
			if (DateTime.TryParseExact(AnnouncedDate,
			                           new[] {"M/d/yyyy", "M/yyyy", "yyyy"},
			                           CultureInfo.InvariantCulture,
			                           DateTimeStyles.None,
			                           out awkwardDate))
				AnnouncedDateTyped = awkwardDate;

			decimal decSize;
			// Currency style allows symbols and thousands separators in the current culture;
			// values that do not parse leave the typed size null.
			if (decimal.TryParse(TransactionSize, NumberStyles.Currency, CultureInfo.CurrentCulture, out decSize))
				TransactionSizeTyped = decSize;
		}

		public string BuyerCompanyName { get; protected set; }
		public string SellerCompanyName { get; protected set; }
		public string AnnouncedDate { get; protected set; }
		public string TransactionTypeName { get; protected set; }
		public string TransactionSize { get; protected set; }
		public string PrimaryFeature { get; protected set; }
		public string SecuritiesOffered { get; protected set; }

		public DateTime? AnnouncedDateTyped { get; protected set; }
		public decimal? TransactionSizeTyped { get; protected set; }

		/// <summary>
		/// Method to ensure interface compatibility
		/// TransactionResultItem.GetPrimaryTickerDisplay() returns its Identifier property 
		/// unlike other IdLookupResultItem-derived classes
		/// returning its Ticker value - null
		/// </summary>
		/// <returns>Object identifier without any additional formatting</returns>
		public override string GetPrimaryTickerDisplay()
		{
			return Identifier;
		}
	}
}
