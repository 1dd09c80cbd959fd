namespace LanbeLio.OfficeFormulas.Builder.ViewModels.ParametersViewModels
{
    #region using
    using System;
    using LanbeLio.OfficeFormulas.Parameters;
    #endregion

    /// <summary>
    /// The contributor parameter keeps no value of its own (Value is always a new, empty
    /// parameter), so there is nothing to fill, clear or carry over.
    /// </summary>
    public partial class ContributorViewModel
    {
        public void Populate(IParameter parameterSource)
        {
        }

        public void Reset(Boolean selectDefault = false)
        {
        }

        public void MigrateSelection(IParameterViewModel from)
        {
        }

        /// <summary>
        /// No contributor lookup form exists to open.
        /// </summary>
        private void OnContributorLookup()
        {
        }
    }
}
