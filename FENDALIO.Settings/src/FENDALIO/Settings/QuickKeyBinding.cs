/*
 * Plain data holder that pairs a key mask with a command name and id, an enabled flag and a
 * minimum version string.
 */
using System;

namespace FENDALIO.Settings
{
    public class QuickKeyBinding
    {
        public String KeyMask { get; set; }

        public String CommandName { get; set; }

        public int CommandId { get; set; }

        public Boolean Enabled { get; set; }

        public String MinVersion { get; set; }
    }
}
