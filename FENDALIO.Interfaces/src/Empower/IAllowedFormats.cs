/*
 * Read-only COM view of the allowed line, font and fill colors plus font names; late-bound callers
 * reach each property by its DispId.
 */
namespace FENDALIO.Interfaces.Empower
{
    using System.Runtime.InteropServices;

    [Guid("379D9D23-C887-4C2B-82D6-7BE9582DA149")]
    [ComVisible(true)]
    public interface IAllowedFormats
    {
        [DispId(1)]
        IColor[] LineColors { get; }
        [DispId(2)]
        IColor[] FontColors { get; }
        [DispId(3)]
        IColor[] FillColors { get; }
        [DispId(4)]
        string[] FontNames { get; }
    }
}
