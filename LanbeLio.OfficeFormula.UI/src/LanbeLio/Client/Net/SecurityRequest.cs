/*
 * Carries an object id, a filter id and a market-index flag into the XML body of a post request
 * handled by the XmlPostRequest base.
 */
using System.Xml.Linq;

namespace LanbeLio.Client.Net
{
    public class SecurityRequest : XmlPostRequest
    {
        #region private data members

        private readonly int _objectId;
        private readonly int _filterId;
        private readonly bool _marketIndexSecurities;

        #endregion

        #region constructor

        public SecurityRequest(int objectId, int filterId, bool marketIndexSecurities, ExcelLinkId excelLinkId) 
            : base( excelLinkId )
        {
            _objectId = objectId;
            _filterId = filterId;
            _marketIndexSecurities = marketIndexSecurities;
        }

        #endregion

        #region Request Overrides

        /// <summary>
        /// Sends three positional parameters. The flag is passed to CreateParamNode as a bool, not
        /// converted to 1 or 0 as in IdLookupRequest.
        /// </summary>
        protected override XElement GetPostXml()
        {
            return new XElement( "Body",
                CreateParamNode( 1, _objectId ),
                CreateParamNode( 2, _filterId ),
                CreateParamNode( 3, _marketIndexSecurities ));
        }

        #endregion

    }
}
