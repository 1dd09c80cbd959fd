namespace LanbeLio.OfficeFormulas.Builder.ViewModels.ParametersViewModels
{
    #region using
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using LanbeLio.OfficeFormulas.Builder.Models;
    using LanbeLio.OfficeFormulas.Builder.Models.Controls;
    using MITEZA.OfficeUi;
    #endregion

    /// <summary>
    /// Defines an abstract View Model contract for Parameter ViewModels.
    /// </summary>
    public abstract class BaseParametersViewModel : NotifyPropertyChanged, IParametersViewModel
    {
        #region private fields
        //
        private ParametersViewDisplay _viewDisplay;
        //
        private ControlDisplayContextProvider _controlDisplayContextProvider;
        #endregion

        #region ctor
        /// <summary>
        /// Initializes a new instance of the <see cref="BaseParametersViewModel"/> class.
        /// </summary>
        /// <param name="display">A <see cref="ParametersViewDisplay"/> object.</param>
        /// <param name="controlContextProvider">The control display context provider.</param>
        protected BaseParametersViewModel(ParametersViewDisplay display, ControlDisplayContextProvider controlContextProvider)
        {
            _viewDisplay = display;
            _controlDisplayContextProvider = controlContextProvider;
        }
        #endregion

        #region public properties
        /// <summary>
        /// Gets a list of parameter display view models.
        /// </summary>
        public abstract List<IParameterViewModel> Parameters { get; }

        /// <summary>
        /// Gets the title.
        /// </summary>
        public String Title
        {
            get { return _viewDisplay.Title; }
        }

        /// <summary>
        /// Gets the polish section that the view should live under.
        /// </summary>
        public ParametersSectionId Section
        {
            get { return _viewDisplay.Section; }
        }
        #endregion

        #region protected properties
        /// <summary>
        /// Gets the <see cref="ParametersViewDisplay"/> definition associated with this instance.
        /// </summary>
        protected ParametersViewDisplay ViewDisplay
        {
            get { return _viewDisplay; }
        }

        /// <summary>
        /// Gets the control display context provider.
        /// </summary>
        protected ControlDisplayContextProvider ContextProvider
        {
            get { return _controlDisplayContextProvider; }
        }
        #endregion

        #region public methods
        /// <summary>
        /// Compares the current instance to the passed in object.
        /// </summary>
        /// <param name="obj">The object to be compared.</param>
        /// <returns>True if equal.</returns>
        public override Boolean Equals(Object obj)
        {
            // Two view models are equal when they have the same runtime type, title and section;
            // the contents of their parameters are not compared.
            if (obj == this)
            {
                return true;
            }

            if (obj == null)
            {
                return false;
            }

            if (obj.GetType() != this.GetType())
            { 
                return false;
            }

            BaseParametersViewModel cmpTo = obj as BaseParametersViewModel;
            if (cmpTo.Title != this.Title)
            {
                return false;
            }

            if (cmpTo.Section != this.Section)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Calculates and returns a hashcode for this instance.
        /// </summary>
        /// <returns>The calculated hashcode.</returns>
        public override Int32 GetHashCode()
        {
            // Kept in line with Equals by using only title and section; a null title throws here.
            return this.Title.GetHashCode() ^ (Int32)this.Section;
        }
        #endregion

        #region protected methods
        /// <summary>
        /// Returns a <see cref="ParameterDisplay"/> instance by the specified id.
        /// </summary>
        /// <param name="pdid">A <see cref="ParameterDisplayId"/> instance.</param>
        /// <returns>A <see cref="ParameterDisplay"/> instance.</returns>
        protected ParameterDisplay GetParameterDisplay(ParameterDisplayId pdid)
        {
            // A missing display is reported as an error against the server data rather than
            // returned as null.
            ParameterDisplay pd = this.ViewDisplay.ParameterDisplays.FirstOrDefault(pd1 => pd1.Id == pdid);
            if (pd == null)
            {
                throw new ArgumentException("No ParameterDisplay found with " + pdid + ".  Check server side data.");
            }

            return pd;
        }
        #endregion
    }
}
