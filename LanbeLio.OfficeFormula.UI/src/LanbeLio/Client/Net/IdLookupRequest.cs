/*
 * Packages an ID lookup's search settings into the XML body of a post request built by the
 * XmlPostRequest base, which is constructed with the given ExcelLinkId.
 */
using System.Xml.Linq;

namespace LanbeLio.Client.Net
{
    public class IdLookupRequest : XmlPostRequest
    {
        #region private data members

        private readonly string _searchTerm;
        private readonly bool _includeInactive;
        private readonly int _searchType;
        private readonly int _subTypeFilter;

        #endregion

        #region constructor

        public IdLookupRequest(string searchTerm, int searchTypeFilter, int subTypeFilter, bool includeInactive, ExcelLinkId excelLinkId) 
            : base( excelLinkId )
        {
            _searchType = searchTypeFilter;
            _searchTerm = searchTerm;
            _subTypeFilter = subTypeFilter;
            _includeInactive = includeInactive;
        }

        #endregion

        #region Request Overrides

        /// <summary>
        /// Parameters are positional, numbered 1 to 4. The inactive flag goes out as the integer 1
        /// or 0, so true becomes 1 and false becomes 0.
        /// </summary>
        protected override XElement GetPostXml()
        {
            return new XElement( "Body",
                CreateParamNode( 1, _searchType ),
                CreateParamNode( 2, _subTypeFilter ),
                CreateParamNode( 3, _searchTerm ),
                CreateParamNode( 4, _includeInactive ? 1 : 0 ) );
        }

        #endregion

    }
}
