namespace WELRINIX.Clients.Office.Common.Proxies
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.Serialization;

    #region Types

    /// <summary>
    /// Http://schemas.datacontract.org/2004/07/WELRINIXQueryBuilder.Builder
    /// </summary>
    [DataContract(Name = "QueryLineOperator", Namespace = "http://schemas.datacontract.org/2004/07/WELRINIXQueryBuilder.Builder")]
    [SuppressMessage("Microsoft.StyleCop.CSharp.SpacingRules", "SA1023:DereferencingMemberAccessSymbolsMustBeSpacedCorrectly", Justification = "Generated code.")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1602:EnumeratorItemsMustBeDocumented", Justification = "The value is self-documenting.")]
    public enum QueryLineOperator
    {
        [EnumMember]
        Equal = 0,

        [EnumMember]
        NotEqual = 1,

        [EnumMember]
        LessThan = 2,

        [EnumMember]
        GreaterThan = 3,

        [EnumMember]
        BeginWith = 4,

        [EnumMember]
        LessThanOrEqual = 5,

        [EnumMember]
        GreaterThanOrEqual = 6,

        [EnumMember]
        In = 7,

        [EnumMember]
        NotIn = 8,

        [EnumMember]
        Includes = 9,

        [EnumMember]
        NotIncludes = 10,

        [EnumMember]
        Contains = 11,

        [EnumMember]
        Is = 12,

        [EnumMember]
        MaskContainsMask = 14,

        [EnumMember]
        MaskContainsValue = 16,

        [EnumMember]
        Between = 17,

        [EnumMember]
        NotBeginWith = 18,

        [EnumMember]
        IsNull = 19,

        [EnumMember]
        IsNotNull = 20,

        [EnumMember]
        IsNa = 21,

        [EnumMember]
        NotNa = 22,

        [EnumMember]
        TopNOrderByAscending = 23,

        [EnumMember]
        TopNOrderByDescending = 24,

        [EnumMember]
        CustomFormulaImpliedIf = 25,

        [EnumMember]
        From = 26,

        [EnumMember]
        KeyedSubQuery = 27,

        [EnumMember]
        Exists = 28,

        [EnumMember]
        SortByAscending = 29,

        [EnumMember]
        SortByDescending = 30,

        [EnumMember]
        ExcludeFrom = 33,

        [EnumMember]
        NotBetween = 34,
    }

    #endregion
}
