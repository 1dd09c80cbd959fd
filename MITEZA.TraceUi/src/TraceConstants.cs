/*
 * Holds the trace pane's default width (450 + 10 = 460) and its identifier string.
 */
using System;

namespace MITEZA.TraceUi
{
    public static class TraceConstants
    {
        #region Trace Pane constants

        public const int TRACEPANE_DEFAULT_WIDTH = 450 + 10;
        public const String TRACEPANE_IDENTIFIER = "MITEZA_Trace";

        #endregion

    }

}
