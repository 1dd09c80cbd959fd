using FENDALIO.Linking.Interfaces;

namespace FENDALIO.Linking
{
    /// <summary>
    /// Controls update for a group of link destination objects.
    /// Designed to be used ONLY when all links have the same source.
    /// </summary>
    public class SameSourceUpdateInvoker : UpdateInvoker
    {
        #region "Constructor"
        
        /// <summary>
        /// Constructor that accepts a collection of link destinations to update.
        /// </summary>        
        public SameSourceUpdateInvoker(ILinkCollection linksToUpdate, string fullFileName) : base(linksToUpdate)
        { }

        #endregion
    }
}
