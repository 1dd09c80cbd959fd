using System;
using System.Runtime.Serialization;

namespace WELRINIX.Services.Common.Client.DataContract
{
    /// <summary>
    /// Marked [DataContract] but without [DataMember] attributes, so the data contract serializer
    /// writes none of these members.
    /// </summary>
    [Serializable]
    [DataContract]
    public class SourceObjectMetadata
    {
        public int KeyItem { get; set; }
        public int KeyObject { get; set; }
        public int? KeyTable { get; set; }
        public bool SelectedSource { get; set; }
        public string SourceName { get; set; }
    }
}
