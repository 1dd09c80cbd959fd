using System;
using System.Runtime.Serialization;

namespace WELRINIX.Services.Common.Client.DataContract
{
    /// <summary>
    /// Marked [DataContract] with [DataMember] attributes, so the data contract serializer
    /// writes these members.
    /// </summary>
    [Serializable]
    [DataContract]
    public class SourceObjectMetadata
    {
        [DataMember]
        public int KeyItem { get; set; }
        [DataMember]
        public int KeyObject { get; set; }
        [DataMember]
        public int? KeyTable { get; set; }
        [DataMember]
        public bool SelectedSource { get; set; }
        [DataMember]
        public string SourceName { get; set; }
    }
}
