/*
 * Carries the list of RowInfo entries that describe one window change.
 */
using System.Collections.Generic;

namespace LanbeLio.Client.InternalServices
{
    public class WindowChangeInfo
    {
        public List<RowInfo> RowInfo { get; set; }
    }
}
