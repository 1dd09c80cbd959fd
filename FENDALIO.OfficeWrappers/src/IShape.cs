/*
 * Declares a disposable shape wrapper with a name, a size, alternative text, and a HasChart flag
 * alongside its Chart.
 */
using System;

namespace FENDALIO.OfficeWrappers
{
    #region Using Directives
    #endregion

    /// <summary>
    /// TChart is covariant (out), so an IShape of a more specific chart type can be used as an
    /// IShape&lt;IChart&gt;.
    /// </summary>
    public interface IShape<out TChart>: IDisposable where TChart: IChart
    {
        #region Public Properties
        string AlternativeText
        {
            get;
            set;
        }


        bool HasChart
        {
            get;
        }


        TChart Chart
        {
            get;
        }


        string Name
        {
            get;
            set;
        }


        float Width
        {
            get;
            set;
        }


        float Height
        {
            get;
            set;
        }
        #endregion

        void Select();

        void Delete();
    }
}
