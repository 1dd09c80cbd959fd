namespace FENDALIO.Linking.Api
{
    /// <summary>
    /// Names of the additional metrics the linking update adds to its usage tracking token.
    /// </summary>
    public static class UsageTrackingConstants
    {
        public const string NumberOfUpdatedLinks = nameof(NumberOfUpdatedLinks);
        public const string SourceDetails = nameof(SourceDetails);
    }
}
