/*
 * Holds a list of link destinations that can be passed wherever an ILinkCollection is expected.
 */
using System.Collections.Generic;
using FENDALIO.Linking.Interfaces;

namespace FENDALIO.Linking
{
	public class LinkCollection : List<ILinkDestination>, ILinkCollection
    {        
        public LinkCollection(IEnumerable<ILinkDestination> links)
            : base(links)
        {
        }
    }
}
