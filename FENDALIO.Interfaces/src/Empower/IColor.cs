/*
 * Read-only COM color with 8-bit alpha, red, green and blue channels, each 0 to 255, plus a name
 * and a NoFill flag.
 */
using System.Runtime.InteropServices;

namespace FENDALIO.Interfaces.Empower
{
    [Guid("82B87FD1-951E-4D3F-B9FF-BD357A0E57C6")]
    [ComVisible(true)]
    public interface IColor
    {
        [DispId(1)]
        byte Alpha { get; }

        [DispId(2)]
        byte Red { get; }

        [DispId(3)]
        byte Green { get; }

        [DispId(4)]
        byte Blue { get; }

        [DispId(5)]
        string Name { get; }

        [DispId(6)]
        bool NoFill { get; }
    }
}
