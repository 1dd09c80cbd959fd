/*
 * Carries a client's per-request settings as a data contract that is also marked [Serializable].
 * Each property goes on the wire under the lower-camel-case name given in its DataMember
 * attribute, so renaming a property keeps the wire name, while changing a Name value changes what
 * peers must read.
 */
using System;
using System.Runtime.Serialization;

namespace WELRINIX.Services.Common.Client.DataContract {
   [DataContract]
   [Serializable]
   public class ClientContext {
      [DataMember(Name = "templateId")]
      public string TemplateId { get; set; }

      [DataMember(Name = "clientVersion")]
      public string ClientVersion { get; set; }

      [DataMember(Name = "machineId")]
      public Guid MachineId { get; set; }

      [DataMember(Name = "disableLogging")]
      public bool DisableLogging { get; set; }

      [DataMember(Name = "is64Bit")]
      public bool Is64Bit { get; set; }

      [DataMember(Name = "keyClientCodes")]
      public string KeyClientCodes { get; set; }

      [DataMember(Name = "isGroup")]
      public bool IsGroup { get; set; }
      [DataMember(Name = "randomClientCodes")]
      public string RandomClientCodes { get; set; }

      [DataMember(Name = "excelCulture")]
      public string ExcelCulture { get; set; }

      [DataMember(Name = "includeDiagnostics")]
      public bool IncludeDiagnostics { get; set; }

      [DataMember(Name = "ignoreCache")]
      public bool IgnoreCache { get; set; }

      /// <summary>
      /// Sent as a plain int, with no enum mapping applied here.
      /// </summary>
      [DataMember(Name = "requestSource")]
      public int RequestSource { get; set; }

      [DataMember(Name = "forceLocalQueries")]
      public bool ForceLocalQueries { get; set; }
        [DataMember(Name = "enableStatistics")]
        public bool EnableStatistics { get; set; }


   }
}
