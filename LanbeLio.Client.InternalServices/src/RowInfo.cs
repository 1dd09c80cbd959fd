/*
 * Pairs the window handles to move with the one handle to resize.
 */
using System.Collections.Generic;

namespace LanbeLio.Client.InternalServices
{
    public class RowInfo
    {
        public List<nint> WindowsToMove { get; set; }
        public nint WindowToResize { get; set; }
    }
}
