namespace FENDALIO.Linking
{
    using System;

    using FENDALIO.Linking.Interfaces;
    using FENDALIO.Linking.Validators;

    /// <summary>
    /// Helper class to handle validation for a given list of link destination objects.
    /// Designed to be used ONLY when all links have the same source.
    /// </summary>       
    public class SameSourceValidateInvoker : ValidateInvoker
    {
        #region "Constructor"

        /// <summary>
        /// Constructor that takes a collection of links to validate.
        /// </summary>        
        public SameSourceValidateInvoker(ILinkCollection linksToValidate)
            : this(linksToValidate, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the SameSourceValidateInvoker class
        /// </summary>
        /// <param name="linksToUpdate"></param>
        /// <param name="validateAction"></param>
        public SameSourceValidateInvoker(ILinkCollection linksToUpdate, Action<ILinkDestination> validateAction)
            : base(linksToUpdate, validateAction)
        { }

        #endregion
    }
}
