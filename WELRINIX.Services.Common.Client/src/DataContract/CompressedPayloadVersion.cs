/*
 * Two-member enum; V1 is the zero value, so an unset field reads as V1.
 */
namespace WELRINIX.Services.Common.Client.DataContract
{
    public enum CompressedPayloadVersion { V1, V2 }
}
