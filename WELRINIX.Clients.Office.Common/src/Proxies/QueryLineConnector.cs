namespace WELRINIX.Clients.Office.Common.Proxies
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.Serialization;

    #region Types

    /// <summary>
    /// Http://schemas.datacontract.org/2004/07/WELRINIXQueryBuilder.Builder
    /// </summary>
    [DataContract(Name = "QueryLineConnector", Namespace = "http://schemas.datacontract.org/2004/07/WELRINIXQueryBuilder.Builder")]
    [SuppressMessage("Microsoft.StyleCop.CSharp.SpacingRules", "SA1023:DereferencingMemberAccessSymbolsMustBeSpacedCorrectly", Justification = "Generated code.")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1602:EnumeratorItemsMustBeDocumented", Justification = "The value is self-documenting.")]
    public enum QueryLineConnector
    {
        [EnumMember]
        And = 0,

        [EnumMember]
        Or = 1,

        [EnumMember]
        None = 2,
    }

    #endregion
}
