/*
 * Wraps a single optional owner key returned with a product query response.
 */
using System;
using System.Runtime.Serialization;

namespace WELRINIX.Services.Common.Client.DataContract
{
    [Serializable]
    [DataContract]
    public class PropDataUserResponseContextArray
    {
        [DataMember(Name = "ownerKeyOnlineUser")]
        public int? OwnerKeyOnlineUser { get; set; }
    }
}
