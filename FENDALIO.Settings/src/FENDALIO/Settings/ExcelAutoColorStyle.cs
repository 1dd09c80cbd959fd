/*
 * Serializable data holders for a linear gradient fill. LinearGradientStyle holds an angle, an
 * optional Excel pattern and a list of GradientColorStop entries. Each stop carries a colour, a
 * theme colour index, an optional tint and a position.
 */
using FENDALIO.OfficeWrappers;
using OfficeWrapperEnums = FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace FENDALIO.Settings
{
    [Serializable()]
    public class GradientColorStop
    {
        public Color Color;
        public int ThemeColor;
        public double? TintAndShade;
        public double Position;

        public GradientColorStop()
        {
        }
        public GradientColorStop(Color color, double position, int themeColor, Double? tintAndShade)
        {
            Color = color;
            Position = position;
            ThemeColor = themeColor;
            TintAndShade = tintAndShade;
        }
    }

    [Serializable()]
    public class LinearGradientStyle
    {
        public double Degree;
        public List<GradientColorStop> ColorStops;
        public OfficeWrapperEnums.ExcelPattern? Pattern;

        /// <summary>
        /// Leaves ColorStops null and Pattern unset, so code reading an instance built this way
        /// must allow for both.
        /// </summary>
        public LinearGradientStyle()
        {
        }
        public LinearGradientStyle(double degree, OfficeWrapperEnums.ExcelPattern? pattern, List<GradientColorStop> colorStops)
        {
            Degree = degree;
            ColorStops = colorStops;
            Pattern = pattern;
        }
    }
}
