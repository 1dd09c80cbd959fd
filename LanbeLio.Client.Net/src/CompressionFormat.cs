namespace LanbeLio.Client.Net
{
    /// <summary>
    /// Compression of request and response bodies.
    /// </summary>
    public enum CompressionFormat
    {
        GZip
    }
}
