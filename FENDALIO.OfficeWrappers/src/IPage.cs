using System;

namespace FENDALIO.OfficeWrappers
{
    #region Using Directives
    #endregion

    /// <summary>
    /// Represents a identifiable page in the product. A page could be a slide or a sheet.
    /// </summary>
    public interface IPage<TApplication> : IDisposable where TApplication: IOfficeApplication
    {
        #region Public Properties
        /// <summary>
        /// Get the instance of the application of this page.
        /// </summary>
        TApplication Application
        {
            get;
        }
        #endregion
        #region Public Methods

        /// <summary>
        /// Selects the current slide/sheet
        /// </summary>
        void Select();
        #endregion
    }
}
