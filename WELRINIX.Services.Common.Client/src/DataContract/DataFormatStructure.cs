/*
 * Holds one formatted cell value together with its format, formula, formula arguments and
 * alignment.
 */
namespace WELRINIX.Services.Common.Client.DataContract
{
    public struct DataFormatStructure
    {
        public object Data;
        public string Format;
        public string Formula;
        public object[] FormulaRequest;
        public DataFormatHorizontalAlignment HorizontalAlignment;

        /// <summary>
        /// Assignment copies references, so Data and the FormulaRequest array are shared with the
        /// source rather than cloned.
        /// </summary>
        public DataFormatStructure(DataFormatStructure that)
        {
            this.Data = that.Data;
            this.Format = that.Format;
            this.HorizontalAlignment = that.HorizontalAlignment;
            this.Formula = that.Formula;
            this.FormulaRequest = that.FormulaRequest;
        }

        /// <summary>
        /// Formula and alignment are ignored.
        /// </summary>
        public bool IsTransparent()
        {
            return this.Data == null && this.Format == null;
        }
    }
}
