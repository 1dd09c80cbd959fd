namespace WELRINIX.Clients.Office.Common.Proxies
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.Serialization;

    #region Types

    /// <summary>
    /// Http://schemas.datacontract.org/2004/07/WELRINIX.Services.Data.Models.ProductQuery
    /// </summary>
    [Flags]
    [SuppressMessage("Microsoft.StyleCop.CSharp.SpacingRules", "SA1023:DereferencingMemberAccessSymbolsMustBeSpacedCorrectly", Justification = "Generated code.")]
    [StandardSuppressStyleCopMessages]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "WELRINIXDataInformationType", Namespace = "http://schemas.datacontract.org/2004/07/WELRINIX.Services.Data.Models.ProductQuery")]
    public enum WELRINIXDataInformationType
    {
        [EnumMember]
        None = 0,

        [EnumMember]
        SourceDocument = 1,

        [EnumMember]
        RatioDissection = 2,

        [EnumMember]
        UniversalSourceDocument = 5,

        [EnumMember]
        UniversalRatioDissection = 6,
    }

    #endregion
}
