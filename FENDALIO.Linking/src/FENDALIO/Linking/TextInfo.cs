/*
 * Records the text and look of an Excel range: its font comes from the whole range, while its
 * text, fill, alignment and indent come from the first cell, along with the range's width and
 * height. The text is read by GetTrimmedTextFromRange, which temporarily expands outline groups
 * and unhides the row and column of that cell, then restores them.
 */
namespace FENDALIO.Linking
{
	
	using System;
	using System.Drawing;
	
	using FENDALIO.ExcelWrappers;
	using FENDALIO.OfficeWrappers;
using FENDALIO.Logging;

	using Excel = FENDALIO.ExcelWrappers;

	[Serializable]
	public class TextInfo
	{
		#region Constructor        
        public TextInfo(Excel.Range range)
        {
            // This is set first because GetTrimmedTextFromRange branches on it.
            OriginalRangeCount = range.CellCount;
			using (var font = range.Font)
			{
				FontName = font.Name;
				FontSize = font.Size;
				FontStyle = font.XlFontToDotNetFontStyle;
			}
			using (var firstcell = range.GetCell(1, 1))
			{
				GetTrimmedTextFromRange(firstcell);
				// The size comes from the whole range, not from the first cell.
				Width = (float)range.Width;
				Height = (float)range.Height;
				
				using (var interior = firstcell.Interior)
				{
					// If there is no color index, or it is none, the xlColorIndexNone constant is
					// stored as the fill; otherwise the interior color is stored as ARGB.
					if (interior.IsColorIndexNull() || interior.IsColorIndexNone())
					{
						// Transparent
						FillColor = System.Convert.ToInt32(OfficeWrapperEnums.ExcelConstants.xlColorIndexNone);
					}
					else
					{
						FillColor = interior.Color.ToArgb();
					}
				}

				// Keeps the aggregated alignment unless it equals xlNotApplicable, which
				// becomes xlCenter.
				HorizontalAlignment = (int) firstcell.HorizontalAlignmentAggregated
				                      != (int) OfficeWrapperEnums.ExcelConstants.xlNotApplicable
					                      ? firstcell.HorizontalAlignmentAggregated
					                      : OfficeWrapperEnums.ExcelConstants.xlCenter;
				VerticalAlignment = (int) firstcell.VerticalAlignmentAggregated
				                    != (int) OfficeWrapperEnums.ExcelConstants.xlNotApplicable
					                    ? firstcell.VerticalAlignmentAggregated
					                    : OfficeWrapperEnums.ExcelConstants.xlCenter;
				// A null indent level becomes 0.
				IndentLevel = firstcell.IndentLevel.HasValue ? firstcell.IndentLevel.Value : 0;
			}
        }

        private void GetTrimmedTextFromRange(Excel.Range rw)
        {
            using (var col = rw.EntireColumn)
            using (var row = rw.EntireRow)
            {
                var wasRowExpanded = false;
                var wasColExpanded = false;
                var colHidden = col.Hidden;
                var rowHidden = row.Hidden;
                var colshow = false;
                var rowshow = false;

                // Only grouped columns (outline level above 1) are expanded and unhidden; a hidden
                // column at level 1 is read as it stands.
                if (col.OutlineLevel > 1)
                {
                    wasColExpanded = rw.ExpandColumnGrouping();
                    if (colHidden)
                    {
                        col.Hidden = false;
                        colshow = true;
                    }
                }

                if (row.OutlineLevel > 1)
                {
                    wasRowExpanded = rw.ExpandRowGrouping();
                    if (rowHidden)
                    {
                        row.Hidden = false;
                        rowshow = true;
                    }
                }

                if (this.OriginalRangeCount > 1)
                {
                    using (var firstcell = rw.GetCell(1, 1))
                    {
                        Text = firstcell.Text;
                    }
                }
                else
                {
                    Text = rw.Text;
                }

                if (Text != null)
                {
                    // Leading and trailing whitespace is dropped; a null Text stays null.
                    Text = Text.Trim();
                }

                // The hidden state is restored before the groups collapse, which reverses the
                // order in which they were shown.
                if(colshow)
                {
                    col.Hidden = colHidden;
                }

                if(rowshow)
                {
                    row.Hidden = rowHidden;
                }

                // A group is collapsed only if the Expand call above reported that it expanded it.
                if(wasColExpanded)
                {
                    rw.CollapseGroupingForColumn();
                }

                if (wasRowExpanded)
                {
                    rw.CollapseGroupingForRow();
                }
            }
        }
        #endregion Constructor

        #region Properties
        public string Text { get; set; }

		public string FontName { get; set; }

		public FontStyle FontStyle { get; set; }

		public double FontSize { get; set; }

		/// <summary>
		/// The constructor does not set this; it stays 0 unless a caller assigns it.
		/// </summary>
		public int TextColor { get; set; }

		public int FillColor { get; set; }

		public OfficeWrapperEnums.ExcelConstants HorizontalAlignment  { get; set; }

		public int IndentLevel { get; set; }

		public OfficeWrapperEnums.ExcelConstants VerticalAlignment { get; set; }

		public float Width { get; set; }

		public float Height { get; set; }

		public int OriginalRangeCount { get; set; }

		/// <summary>
		/// The constructor does not set this; it stays null until a caller assigns it.
		/// </summary>
		public string FileName { get; set; }

        #endregion Properties
    }
}
