/*
 * Declares a disposable sheet wrapper whose name is read-only and which can be made the active
 * sheet through Activate.
 */
using System;

namespace FENDALIO.OfficeWrappers
{
    #region Using Directives
    #endregion

    /// <summary>
    /// Wraps Excel sheet  (Excel.Sheets.Item(index))
    /// </summary>
    public interface ISheet : IDisposable
    {
        #region Public Properties
        string Name
        {
            get;
        }
        #endregion
        #region Public Methods

        void Activate();
        #endregion
    }
}
