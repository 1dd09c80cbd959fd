using System;

namespace FENDALIO.OfficeWrappers
{
    #region Using Directives
    #endregion

    /// <summary>
    /// Wraps Window object for Word, Excel and Powerpoint
    /// </summary>
    public interface IWindow : IDisposable
    {
        #region Public Properties
        bool Active
        {
            get;
        }
        #endregion
        #region Public Methods

        /// <summary>
        /// Makes this window the active one; Active reports whether it already is.
        /// </summary>
        void Activate();
        #endregion
    }
}
