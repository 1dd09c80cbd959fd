/*
 * Wraps Excel's Borders collection for one parent Range and uses that range to decide which border
 * kinds exist. Contains excludes inside borders that a single row or column cannot have. The
 * indexer and TryGetBorder rely on Contains. The bulk setters walk every non-diagonal border,
 * apply the change, and dispose each Border wrapper afterwards. Collection-wide LineStyle and
 * Color read and write the Borders object itself instead of going through individual borders.
 */
using FENDALIO.ComWrappers;
using FENDALIO.OfficeWrappers;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using MITEZA.Localization;

using System;
using Microsoft.Office.Interop.Excel;
using D = System.Drawing;
using ExcelCOM = Microsoft.Office.Interop.Excel;

namespace FENDALIO.ExcelWrappers
{
    public class Borders : ComWrapper<ExcelCOM.Borders>
    {
		/// <summary>
		/// Parent range, used only to check row and column counts. Dispose drops the reference
		/// without disposing the range.
		/// </summary>
		private Range _parentRange;

		/// <summary>
		/// A pooled instance needs both Initialize calls: one re-points the COM object and one
		/// replaces the parent range, so no stale range is left from earlier use.
		/// </summary>
		public static Borders CreateWrapper(ExcelCOM.Borders wrappedObject, Range parent)
		{
            Borders wrappedComObject = WrapperPoolsManager.GetWrapper(typeof(Borders)) as Borders;
			if (wrappedComObject != null)
			{
				wrappedComObject.Initialize(wrappedObject);
				wrappedComObject.Initialize(parent);
			}
			else
				wrappedComObject = new Borders(wrappedObject, parent);
			return wrappedComObject;
		}

		private Borders(
			ExcelCOM.Borders wrappedObject,
			Range parent
			)
			: base(wrappedObject)
		{
			_parentRange = parent;
		}

		private void Initialize(
			Range parent
			)
		{
			this._parentRange = parent;
		}

        /// <summary>
        /// Clears the parent link before the base dispose releases the wrapped Borders object.
        /// </summary>
        public override void Dispose()
        {
            if (_parentRange != null)
            {
                _parentRange = null;
            }
            base.Dispose();
        }
        public Border this[ExcelBordersIndex brIndex]
		{
			get
			{
				// Asking for InsideVertical on a one-column range, or InsideHorizontal on a
				// one-row range, throws instead of reaching Excel.
				if (!Contains(brIndex))
					throw new System.ArgumentException(string.Format(ResourceStrings.IsOnlyValidFormultipleColumns, brIndex.ToString()));
				return Border.CreateWrapper(WrappedObject[(ExcelCOM.XlBordersIndex)brIndex]);
			}
        }

        public bool Contains(ExcelBordersIndex brInx)
        {
            try
            {
                // A range one column wide has no inside vertical border. A range of 1 row by 3
                // columns still returns true for InsideVertical but false for InsideHorizontal.
                if (brInx == ExcelBordersIndex.InsideVertical && _parentRange.ColumnCount <= 1)
                {
                    return false;
                }
                if (brInx == ExcelBordersIndex.InsideHorizontal && _parentRange.RowCount <= 1)
                {
                    return false;
                }
            }
            catch (Exception)
            {
                // If reading the counts fails, for example when the parent range is null, the
                // border is treated as absent.
                return false;
            }
            return true;
        }

        public bool TryGetBorder(ExcelBordersIndex brIndex, out Border borderObject)
        {
            if (!Contains(brIndex))
            {
                borderObject = null;
                return false;
            }
            borderObject = this[brIndex];
            return true;
        }
		
		private void DoForAllBorders(Action<Border> action)
		{
			// Enumerates the interop XlBordersIndex values and casts them to ExcelBordersIndex,
			// which assumes both enums share numeric values.
			foreach (ExcelBordersIndex brInx in System.Enum.GetValues(typeof(ExcelCOM.XlBordersIndex)))
			{
				// Diagonal borders are skipped, so the bulk setters only touch edge and inside
				// borders.
				if (brInx != ExcelBordersIndex.DiagonalDown && brInx != ExcelBordersIndex.DiagonalUp)
                {
                    if (TryGetBorder(brInx, out Border border))
                    {
						// Each Border wrapper is disposed right after the action, so the action
						// must not keep a reference to it.
						using (border)
						{
							action.Invoke(border);
						}
                    }
				}
			}
		}

		/// <summary>
		/// Gets or sets the line style for the entire border.
		/// </summary>
		public ExcelLineStyle? LineStyle
        {
            get
            {
                try
                {
                    if (Convert.IsDBNull(WrappedObject.LineStyle))
                        return null;
                    return (ExcelLineStyle)WrappedObject.LineStyle;
                }
                catch
                {
                    return null;
                }
            }
            set
            {
                if (value != null)
				{
					// Writes the style to the collection as a whole in one COM call, not border by
					// border.
					WrappedObject.LineStyle = value;
				}
            }
		}

        /// <summary>
        /// The weight is applied to each border that Contains admits, so inside borders missing
        /// from a single row or column are skipped.
        /// </summary>
        public void SetBordersWeight(ExcelBorderWeight newWeight)
		{ DoForAllBorders(b => { b.Weight = newWeight; }); }
		
		public void SetBordersLineStyle(ExcelLineStyle newLineStyle)
		{ DoForAllBorders(b => { b.LineStyle = newLineStyle; }); }

		public void SetBordersColorIndex(int newColorIndex)
		{ DoForAllBorders(b => { b.ColorIndex = newColorIndex; }); }

		/// <summary>
		/// Returns or Sets the color for the entire border range.
		/// </summary>
		public D.Color Color
        {
            get
            {
                object color = WrappedObject.Color;
                // A null or DBNull color maps to Color.Empty.
                if (color == null || Convert.IsDBNull(color))
                    return D.Color.Empty;
                int oleTranslatedTintColor = Convert.ToInt32((double)color);
                // Unpacks the OLE value, with red in the low byte, then green, then blue. For
                // example, 16711680 (0xFF0000) becomes R=0, G=0, B=255, which is opaque blue.
                return D.Color.FromArgb((byte)(oleTranslatedTintColor & 0xFF), (byte)((oleTranslatedTintColor >> 0x8) & 0xFF), (byte)((oleTranslatedTintColor >> 0x10) & 0xFF));
            }
            set
            {
                // The setter has no null or error handling, so an Excel failure propagates.
                WrappedObject.Color = D.ColorTranslator.ToOle(value);
            }
        }
    }
}
