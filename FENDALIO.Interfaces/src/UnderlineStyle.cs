/*
 * Five underline style names as string constants, each value equal to its identifier, None
 * included.
 */
using System;

namespace FENDALIO.Interfaces
{
    public static class UnderlineStyle
    {
        public const string Single = "Single";
        public const string SingleAccounting = "SingleAccounting";
        public const string Double = "Double";
        public const string DoubleAccounting = "DoubleAccounting";
        public const string None = "None";
    }
}
