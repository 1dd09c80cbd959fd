namespace FENDALIO.OfficeWrappers
{
    #region Using Directives
    using System;
    using System.Windows.Forms;
    #endregion

    /// <summary>
    ///	Wrapper around an office application. Contains enough information to detect and cache office
    ///	applications data like open presentations, opened documents, slides root layout, etc...
    /// </summary>
    public interface IOfficeApplication: IDisposable, IWin32Window
    {
        #region Public Properties

        /// <summary>
        /// When true, disposing the wrapper also closes the application.
        /// </summary>
        bool CloseOnDispose
        {
            get;
            set;
        }

        /// <summary>
        /// Field to allow a hard or a soft kill
        /// </summary>
        bool SoftKill
        {
            get;
            set;
        }
        #endregion
        #region Public Methods

        /// <summary>
        /// Brings the application to the front.
        /// </summary>
        void Activate();


        void Undo();
        #endregion

    }
}
