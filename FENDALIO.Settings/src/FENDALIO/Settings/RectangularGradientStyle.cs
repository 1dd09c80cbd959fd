/*
 * Plain data holder for a rectangular gradient fill: four edge positions, an optional Excel
 * pattern and a list of colour stops. Both constructors only store values and do no checking.
 */
using System.Collections.Generic;
using FENDALIO.OfficeWrappers;
using OfficeWrapperEnums = FENDALIO.OfficeWrappers.OfficeWrapperEnums;

namespace FENDALIO.Settings
{
    public class RectangularGradientStyle
    {
        public double RectangleTop;
        public double RectangleBottom;
        public double RectangleLeft;
        public double RectangleRight;
        /// <summary>
        /// Null means no pattern is set.
        /// </summary>
        public OfficeWrapperEnums.ExcelPattern? Pattern;
        public List<GradientColorStop> ColorStops;
        /// <summary>
        /// Leaves every edge at 0 and both Pattern and ColorStops null.
        /// </summary>
        public RectangularGradientStyle()
        {}

        /// <summary>
        /// Stores the caller's list reference itself, so later changes to that list show through
        /// this object.
        /// </summary>
        public RectangularGradientStyle(double rectangleTop, double rectangleBottom, 
                                        double rectangleLeft, double rectangleRight, 
                                        OfficeWrapperEnums.ExcelPattern? pattern, 
                                        List<GradientColorStop> colorStops)
        {
            RectangleTop = rectangleTop;
            RectangleBottom = rectangleBottom;
            RectangleLeft = rectangleLeft;
            RectangleRight = rectangleRight;
            Pattern = pattern;
            ColorStops = colorStops;
        }
    }
}
