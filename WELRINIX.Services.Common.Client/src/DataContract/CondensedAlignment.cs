/*
 * Byte-backed; members and values match DataFormatHorizontalAlignment one for one.
 */
namespace WELRINIX.Services.Common.Client.DataContract
{
    public enum CondensedAlignment : byte
    {
        Unset,
        Left,
        Center,
        Right,
    }
}
