namespace FENDALIO.Interfaces
{
    /// <summary>
    /// Specifies the type of source for copying/linking.
    /// </summary>
    public enum SourceType
    {
        /// <summary>
        /// Indicates that the item can not be determined at this time, and more investigation may be needed at the time of the command.
        /// </summary>
        Unknown = -1,

        /// <summary>
        /// Indicates that the item type is unsupported.
        /// </summary>
        Unsupported = -2,
        /// <summary>
        /// Positive values are concrete source kinds. The negative values above are reserved for
        /// the undetermined and unsupported cases, so any new kind should get the next positive
        /// number.
        /// </summary>
        Range = 1,
        Chart = 2,
        PowerPointTable = 3,
        Slide = 4,
        PowerPointShape = 5,
        Image = 6,
        /// <summary>
        /// The Word kinds follow the PowerPoint kinds. Persisted integers depend on these numbers,
        /// so existing values must not be renumbered.
        /// </summary>
        WordShape = 7,
        WordTable = 8,
        InlineTextPlaceholder = 9
    }
}
