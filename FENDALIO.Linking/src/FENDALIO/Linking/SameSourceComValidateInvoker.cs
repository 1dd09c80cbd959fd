namespace FENDALIO.Linking
{
    using System;

    using FENDALIO.Linking.Interfaces;
    using FENDALIO.Linking.Validators;

    /// <summary>
    /// Helper class to handle validation for a given list of link destination objects.
    /// </summary>       
    public class SameSourceComValidateInvoker : ValidateInvoker
    {
        
        /// <summary>
        /// Constructor that takes a collection of links to validate.
        /// </summary>        
        public SameSourceComValidateInvoker(ILinkCollection linksToUpdate) : base(linksToUpdate, null)
        {}

        /// <summary>
        /// validateAction may be null; it is passed on as it is to ValidateInvoker.
        /// </summary>
        public SameSourceComValidateInvoker(ILinkCollection linksToUpdate, Action<ILinkDestination> validateAction)
            : base(linksToUpdate, validateAction)
        { }
    }
}
