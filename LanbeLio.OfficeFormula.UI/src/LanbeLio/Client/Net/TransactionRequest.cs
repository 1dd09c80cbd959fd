/*
 * Supplies the object, type and role ids of a transaction query as the XML body of a post request
 * sent through the XmlPostRequest base.
 */
using System.Xml.Linq;

namespace LanbeLio.Client.Net
{
    public class TransactionRequest : XmlPostRequest
    {
        #region private data members

        private readonly int _objectId;
        private readonly int _typeId;
        private readonly int _roleId;

        #endregion

        #region constructor

        public TransactionRequest(int objectId, int typeId, int roleId, ExcelLinkId excelLinkId) 
            : base( excelLinkId )
        {
            _objectId = objectId;
            _typeId = typeId;
            _roleId = roleId;
        }

        #endregion

        #region Request Overrides

        /// <summary>
        /// Order matters here: the ids go out as parameters 1, 2 and 3, in object, type, role
        /// order.
        /// </summary>
        protected override XElement GetPostXml()
        {
            return new XElement( "Body",
                CreateParamNode( 1, _objectId ),
                CreateParamNode( 2, _typeId ),
                CreateParamNode( 3, _roleId ) );
        }

        #endregion

    }
}
