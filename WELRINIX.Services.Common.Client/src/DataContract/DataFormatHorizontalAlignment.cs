/*
 * Int-backed enum with Unset as zero; members match CondensedAlignment one for one.
 */
namespace WELRINIX.Services.Common.Client.DataContract
{
    public enum DataFormatHorizontalAlignment
    {
        Unset,
        Left,
        Center,
        Right,
    }
}
