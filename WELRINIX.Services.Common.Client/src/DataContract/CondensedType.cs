/*
 * Byte-backed enum whose zero member is Unset, so a default field reads Unset; Null is a separate
 * member.
 */
namespace WELRINIX.Services.Common.Client.DataContract
{
    using System;

    public enum CondensedType : byte
    {
        Unset,
        Null,
        String,
        Int,
        Short,
        Double,
        Decimal,
        Guid,
        Date,
        Byte,
        Long,
        Boolean,
        Float,
    }
}
