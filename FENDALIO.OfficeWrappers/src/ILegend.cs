/*
 * Declares a deletable legend entry exposing its font and format, and IChartFormat, whose only
 * member hands out an ITextFrame2 for text formatting.
 */
using System;

namespace FENDALIO.OfficeWrappers
{
    #region Using Directives
    #endregion

    public interface ILegendEntry : IDisposable
    {
        #region Public Methods

        void Delete();
        #endregion //Public Methods;
        #region Public Properties

        IFont Font
        {
            get;
        }


        IChartFormat Format
        {
            get;
        }
        #endregion // Public Properties

    }

    public interface IChartFormat : IDisposable
    {
        #region Public Properties
        ITextFrame2 TextFrame2
        {
            get;
        }
        #endregion
    }

}
