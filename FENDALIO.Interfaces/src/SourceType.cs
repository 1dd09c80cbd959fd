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
        InlineTextPlaceholder = 9,
        Excel = Range,
        ExcelRange = Range,
        ExcelChart = Chart,
        PowerPointSlide = Slide,
        Text = 10,
        Picture = 11,
        Table = 12,
        Waterfall = 13,
        LiteChart = 14,
        KpiSingleCategory = 15,
        FinancialModel = 16,
        PersistableLink = 17,
        ExcelCell = 18,
        PowerPointText = 19,
        InlineTextLink = 20,
        OtherOfficeDocument = 21,
        DocumentPage = 22,
        Visualization = 23,
        VisualizationPage = 24,
        VisualizationSelection = 25,
        DataConnection = 26,
        DataFunction = 27,
        Dataset = 28,
        EntireRowSpecial = 29,
        ExcelTemplates = 30,
        Filter = 31,
        All = 32,
        NotFound = 33,
        PowerPoint = 34,
        Word = 35,
        Project = 36,
        Visio = 37,
        AdaptiveCard = 38,
        OneNote = 39,
        Access = 40
    }
}
