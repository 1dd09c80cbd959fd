namespace MITEZA.WordDocumentToolsUi.TextTab
{
    using FENDALIO.Interfaces;
    using global::FENDALIO.OfficeWrappers;
    using MITEZA.OfficeUi.Commands;
    using OfficeEnum = global::FENDALIO.OfficeWrappers.OfficeWrapperEnums;

    /// <summary>
    /// Model to hold drop down option information
    /// </summary>
    public class SpacingOption
    {
        #region Fields / Properties
        private IDocumentToolsAdapter _adapter;

        public OfficeEnum.WordLineSpacing Rule { get; set; }

        public string Label { get; set; }

        public float SpacingValue { get; set; }
        #endregion

        /// <summary>
        /// Intializes a new instance of the <see cref="SpacingOption"/> class
        /// </summary>
        /// <param name="rule">The enum</param>
        /// <param name="label">The text of the label</param>
        /// <param name="value">The value</param>
        /// <param name="adapter">The reference to set stuff on word</param>
        public SpacingOption(OfficeEnum.WordLineSpacing rule, string label, float value, IDocumentToolsAdapter adapter)
        {
            this.Rule = rule;
            this.Label = label;
            this.SpacingValue = value;
            this._adapter = adapter;
        }

        /// <summary>
        /// When the option is selected do this
        /// </summary>
        public void RunCommand()
        {
            // Rule and value are sent together, and the value is interpreted according to the
            // rule.
            this._adapter.SetLineSpacingValue(this.Rule, this.SpacingValue);
        }

        /// <summary>
        /// Gets a value indicating whether we should switch the values even though it is not what Word or this plugin did before
        /// </summary>
        public bool ChangeToMultipleOnCustomValue
        {
            get
            {
                // These three rules answer true, and all others answer false.
                return this.Rule == OfficeEnum.WordLineSpacing.Custom || 
                    this.Rule == OfficeEnum.WordLineSpacing.OneAndHalf || 
                    this.Rule == OfficeEnum.WordLineSpacing.Double;
            }
        }

        public override string ToString()
        {
            // The label is returned so the drop-down can show the option directly.
            return this.Label;
        }       
    }
}
