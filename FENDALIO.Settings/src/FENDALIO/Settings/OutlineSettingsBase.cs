using System;

namespace FENDALIO.Settings
{
    /// <summary>
    /// Base class for OutlineSettings
    /// </summary>
    [Serializable]
    public abstract class OutlineSettingsBase
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the OutlineSettingsBase class.
        /// </summary>
        public OutlineSettingsBase()
        {
            // Defaults applied to every outline setting; the copy constructor runs this first and
            // then overwrites each value.
            this.Layout = OutlineLayout.OneColumnFitToPage;
            this.NumberType = NumberingType.Arabic;
            this.IncludePageNumbers = true;
            this.IncludeTitle = true;
            this.UseLeaderdots = true;
            this.Title = string.Empty;
            this.IncludeSectionNumberInTOC = true;
            this.UseNumbering = true;
            this.NumberingDisplayStyle = NumberingStyle.Full;
            this.UseLayout = true;
            // Section count and its number are off by default, unlike the other include options.
            this.IncludeSectionCount = false;
            this.IncludeSectionCountNumber = false;
        }

        /// <summary>
        /// Creates a new OutlineSettingsBase object using properties defined in the input basis object.
        /// </summary>
        /// <param name="basis"></param>
        public OutlineSettingsBase(OutlineSettingsBase basis)
            : this()
        {
            this.Layout = basis.Layout;
            this.NumberType = basis.NumberType;
            this.IncludePageNumbers = basis.IncludePageNumbers;
            this.IncludeTitle = basis.IncludeTitle;
            this.UseLeaderdots = basis.UseLeaderdots;
            this.Title = basis.Title;
            this.IncludeSectionNumberInTOC = basis.IncludeSectionNumberInTOC;
            // PageNumberFormat has no value set in the default constructor, so the copy is its
            // only source besides the setter.
            this.PageNumberFormat = basis.PageNumberFormat;
            this.UseNumbering = basis.UseNumbering;
            this.NumberingDisplayStyle = basis.NumberingDisplayStyle;
            this.UseLayout = basis.UseLayout;
            this.IncludeSectionCount = basis.IncludeSectionCount;
            this.IncludeSectionCountNumber = basis.IncludeSectionCountNumber;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the OutlineSettings.Layout (OneColumnFitToPage, OneColumnRestructured, or TwoColumns).
        /// </summary>
        public OutlineLayout Layout { get; set; }

        /// <summary>
        /// Gets or sets the OutlineSettings.NumberType (Roman Numerals or Arabic Numberals).
        /// </summary>
        public NumberingType NumberType { get; set; }

        /// <summary>
        /// Gets or sets the OutlineSettings.IncludePageNumbers.
        /// </summary>
        public bool IncludePageNumbers { get; set; }

        /// <summary>
        /// Gets or sets the OutlineSettings.IncludeTitle.
        /// </summary>
        public bool IncludeTitle { get; set; }

        /// <summary>
        /// Gets or sets the OutlineSettings.Title.
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets the OutlineSettings.UseLeaderdots.
        /// </summary>
        public bool UseLeaderdots { get; set; }

        /// <summary>
        /// Gets or sets the OutlineSettings.IncludeSectionNumberInTOC.
        /// </summary>
        public bool IncludeSectionNumberInTOC { get; set; }

        /// <summary>
        /// Gets or sets the OutlineSettings.PageNumberFormat (Regular or Bracket [X]).
        /// </summary>
        public PageNumberFormat PageNumberFormat { get; set; }

        /// <summary>
        /// Gets or sets the UseNumbering (True for showing numbering).
        /// </summary>
        public bool UseNumbering { get; set; }

        /// <summary>
        /// Gets or sets the NumberingDisplayStyle.
        /// </summary>
        public NumberingStyle NumberingDisplayStyle { get; set; }

        /// <summary>
        /// Gets or sets the UseLayout (True for allowing to change layout).
        /// </summary>
        public bool UseLayout { get; set; }

        /// <summary>
        /// Gets or sets the IncludeSectionCount.
        /// </summary>
        public bool IncludeSectionCount { get; set; }

        /// <summary>
        /// Gets or sets the IncludeSectionCountNumber.
        /// </summary>
        public bool IncludeSectionCountNumber { get; set; }

        #endregion
    }
}
