using System.Collections.Generic;

namespace FENDALIO.Linking.Api
{
    /// <summary>
    /// Source details with file counts and where files come from
    /// </summary>
    public class SourceDetails
    {
        /// <summary>
        /// Number of entries in SourceFiles, which is keyed by file path.
        /// </summary>
        public int SourceFileCount { get; set; }
        public Dictionary<string, IKibanaDto> SourceFiles { get; set; }
    }

    /// <summary>
    /// Details kept for one source workbook; the DTOs below carry the same numbers without the full
    /// file name.
    /// </summary>
    public class SourceFileDetails
    {
        public string Size { get; set; }
        public string Type { get; set; }
        public string Status { get; set; }
        public int DurationInMs { get; set; }
        public int NumberOfLinks { get; set; }
        public string FullFileName { get; set; }
        public int NameRangeCount { get; set; }
    }

    /// <summary>
    /// DTO for what go over on web sockets to client (javascript Kibana instrumentation)
    /// </summary>
    public class SourceFileDetailsDto : IKibanaDto
    {
        public string Size { get; set; }
        public string Type { get; set; }
        public string Status { get; set; }
        public int DurationInMs { get; set; }
        public int NumberOfLinks { get; set; }
        public int NameRangeCount { get; set; }
    }

    /// <summary>
    /// DTO for what go over on web sockets to client (javascript Kibana instrumentation)
    /// </summary>
    public class SourceFileNameRangesDto : IKibanaDto
    {       
        /// <summary>
        /// Counts named ranges only; no size, type or link count is sent with this DTO.
        /// </summary>
        public int NameRangeCount { get; set; }
        public int DurationInMs { get; set; }
    }
}
