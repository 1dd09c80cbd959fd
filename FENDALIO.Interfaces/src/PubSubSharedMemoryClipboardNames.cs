namespace FENDALIO.Interfaces
{
    /// <summary>
    /// Values used to identify clipboard names to use with shared memory.
    /// </summary>
    public static class PubSubSharedMemoryClipboardNames
    {
        /// <summary>
        /// Names of shared-memory clipboards. The sender and receiver must use the exact same
        /// string or they will not connect.
        /// </summary>
        public const string SendToPowerPoint = "MITEZA.OfficeTools.SendToPowerPoint";
        public const string SendToWord = "MITEZA.OfficeTools.SendToWord";
    }
}
