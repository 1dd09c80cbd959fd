/*
 * Pairs a matched Field with its hit ratio. WeightedHitRatio scales the ratio by the field's
 * RelativeWeight, so a weight of 0.5 and a ratio of 0.8 give 0.4.
 */
using System.Data.SQLite;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;

namespace LanbeLio.OfficeFormulas.ContentCache
{
    public class SearchFieldResult
    {
        public SearchFieldResult()
        {
        }

        public SearchFieldResult(Field field, double hitRatio)
        {
            Field = field;
            HitRatio = hitRatio;
        }

        public Field Field { get; set; }

        public double HitRatio { get; set; }

        /// <summary>
        /// Field must be set first, because the parameterless constructor leaves it null.
        /// </summary>
        public double WeightedHitRatio
        {
            get { return Field.RelativeWeight * HitRatio; }
        }
    }
}
