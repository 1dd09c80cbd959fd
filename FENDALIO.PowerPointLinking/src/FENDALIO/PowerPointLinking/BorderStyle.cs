/*
 * Holds a weight, line style and colour index for each of the four edges of an Excel range and
 * writes them onto a range's Borders through the Excel wrappers. The constructor fills all four
 * slots with one style, weight and colour. PopulateRangeFromBorder applies thin dotted defaults to
 * the collection, overwrites the left, right, bottom and top edges, and can also set the two
 * diagonals. Screen updating on the background Excel instance is turned off for the write and back
 * on in a finally block. Equality and hashing compare weights and styles only.
 */
using FENDALIO.ExcelWrappers;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using MITEZA.Automators;
using System;

namespace FENDALIO.PowerPointLinking
{
    /// <summary>
    /// Constructs and encapsulates four stylings for four borders; creates constructor that will address all border at once.
    /// </summary>
    public class BorderStyle
    {
        /// <summary>
        /// All three arrays use slot order left, right, bottom, top, matching the indices
        /// PopulateRangeFromBorder reads.
        /// </summary>
        private int[] _weightCollection = new int[4];

        private int[] _styleCollection = new int[4];

        private int[] _colorIndexCollection = new int[4];

        /// <summary>
        /// Creates a border style to apply to a range's' border.
        /// </summary>
        /// <param name="style">ExcelStyle</param>
        /// <param name="weight">ExcelBorderWeight</param>
        /// <param name="colorIndex"></param>
        public BorderStyle(ExcelLineStyle style, ExcelBorderWeight weight, int colorIndex)
        {
            SetAllStyleAndWeight(style, weight, colorIndex);
        }

        /// <summary>
        /// Copies the same values into every slot, so a new instance describes four identical
        /// edges; enum values are stored as ints and cast back when applied.
        /// </summary>
        private void SetAllStyleAndWeight(ExcelLineStyle style, ExcelBorderWeight weight, int colorIndex)
        {
            for (int i = 0; i < 4; i++)
            {
                _weightCollection[i] = (int)weight;
                _styleCollection[i] = (int)style;
                _colorIndexCollection[i] = colorIndex;
            }
        }

        /// <summary>
        /// The setter replaces the whole array; PopulateRangeFromBorder reads indices 0 to 3, so
        /// any array assigned here needs at least four entries.
        /// </summary>
        public int[] Weights
        {
            get { return _weightCollection; }
            set { _weightCollection = value; }
        }

        public int[] Styles
        {
            get { return _styleCollection; }
            set { _styleCollection = value; }
        }

        public void PopulateRangeFromBorder(Range r)
        {
            // Defaults to the outer edges only, leaving the diagonals untouched.
            PopulateRangeFromBorder(r, true);
        }

        public void PopulateRangeFromBorder(Range r, bool outerBorderOnly)
        {
            // The Borders wrapper is disposed after the overload that takes it returns.
            using (Borders bs = r.Borders)
            {
                PopulateRangeFromBorder(bs, outerBorderOnly);
            }
        }

        public void PopulateRangeFromBorder(Borders bs, bool outerBorderOnly)
        {
            // Excel may be null here; borders are still written, but screen updating is left
            // alone.
            Application excel = BackGroundExcelComAutomator.GetFromContext().GetOrOpenApplication();

            if (excel != null)
                excel.ScreenUpdating = false;

            try
            {
                // Applies thin dotted lines through the Borders collection before the stored
                // per-edge values overwrite the four outer edges below.
                bs.SetBordersWeight(
                  ExcelBorderWeight.msoBorderWeightThin);

                bs.SetBordersLineStyle(
                  ExcelLineStyle.msoLineDot);

                using (Border leftBorder = bs[ExcelBordersIndex.msoEdgeLeft])
                using (Border rightBorder = bs[ExcelBordersIndex.msoEdgeRight])
                using (Border bottomBorder = bs[ExcelBordersIndex.msoEdgeBottom])
                using (Border topBorder = bs[ExcelBordersIndex.msoEdgeTop])
                {
                    // For example, new BorderStyle(style, weight, 3) gives every edge colour index
                    // 3, since all four slots hold the same value.
                    leftBorder.ColorIndex = _colorIndexCollection[0];
                    rightBorder.ColorIndex = _colorIndexCollection[1];
                    bottomBorder.ColorIndex = _colorIndexCollection[2];
                    topBorder.ColorIndex = _colorIndexCollection[3];

                    leftBorder.Weight = (ExcelBorderWeight)_weightCollection[0];
                    rightBorder.Weight = (ExcelBorderWeight)_weightCollection[1];
                    bottomBorder.Weight = (ExcelBorderWeight)_weightCollection[2];
                    topBorder.Weight = (ExcelBorderWeight)_weightCollection[3];

                    leftBorder.LineStyle = (ExcelLineStyle)_styleCollection[0];
                    rightBorder.LineStyle = (ExcelLineStyle)_styleCollection[1];
                    bottomBorder.LineStyle = (ExcelLineStyle)_styleCollection[2];
                    topBorder.LineStyle = (ExcelLineStyle)_styleCollection[3];
                }

                if (!outerBorderOnly)
                {
                    Border borderTemp;
                    // A diagonal is skipped when TryGetBorder returns false. Both diagonals take
                    // slot 0, the left edge's values.
                    if (bs.TryGetBorder(ExcelBordersIndex.msoEdgeDiagonalDown, out borderTemp))
                    {
                        using (borderTemp)
                        {
                            borderTemp.Weight = (ExcelBorderWeight)_weightCollection[0];
                            borderTemp.ColorIndex = _colorIndexCollection[0];
                            borderTemp.LineStyle = (ExcelLineStyle)_styleCollection[0];
                        }
                    }

                    if (bs.TryGetBorder(ExcelBordersIndex.msoEdgeDiagonalUp, out borderTemp))
                    {
                        using (borderTemp)
                        {
                            borderTemp.ColorIndex = _colorIndexCollection[0];
                            borderTemp.Weight = (ExcelBorderWeight)_weightCollection[0];
                            borderTemp.LineStyle = (ExcelLineStyle)_styleCollection[0];
                        }
                    }
                }
            }
            finally
            {
                // Runs even when a border write throws, so Excel is not left with screen updating
                // off.
                if (excel != null)
                    excel.ScreenUpdating = true;
            }
        }

        /// <summary>
        /// Colour indexes are not compared, so two styles differing only in colour are equal.
        /// Otherwise the arrays need matching lengths and identical values at each position.
        /// </summary>
        public override bool Equals(Object obj)
        {
            // if we aren't comparing to another border style, leave now
            BorderStyle other = obj as BorderStyle;

            if (other == null)
            {
                return false;
            }

            // if the other border style doesn't have the same quantity of definitions, then they are clearly not the same
            if (other.Weights.Length != _weightCollection.Length ||
                other.Styles.Length != _styleCollection.Length)
            {
                return false;
            }
            else
            {
                // test each value for its weight
                for (int i = 0; i < other.Weights.Length; i++)
                {
                    if (other.Weights[i] != _weightCollection[i])
                    {
                        return false;
                    }
                }

                // test each value for its border style
                for (int i = 0; i < other.Styles.Length; i++)
                {
                    if (other.Styles[i] != _styleCollection[i])
                    {
                        return false;
                    }
                }

                return true;
            }
        }

        public override int GetHashCode()
        {
            // unchecked lets the multiply-and-add wrap on overflow instead of throwing. Each
            // weight, then each style, is folded in as hash*31+value; with weights of 1 the first
            // four steps give 17*31+1=528, then 16369, 507440 and 15730641.
            unchecked
            {
                int hash = 17;

                if (_weightCollection != null)
                    foreach (int weight in _weightCollection)
                        hash = hash * 31 + weight;

                if (_styleCollection != null)
                    foreach (int style in _styleCollection)
                        hash = hash * 31 + style;

                return hash;
            }
        }
    }
}
