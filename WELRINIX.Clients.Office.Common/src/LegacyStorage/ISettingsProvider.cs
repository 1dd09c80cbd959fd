namespace WELRINIX.Clients.Office.Common.LegacyStorage
{
    /// <summary>
    /// The legacy source: members with no stored value return null, and Exists reports whether any
    /// value was found.
    /// </summary>
    public interface ISettingsProvider
    {
        // Any data to return?
        bool Exists { get; }

        // Saved query directory path
        string SavedQueryDirectoryPath { get; }

        // Currency Code
        string Currency { get; }

        // Currency Conversion
        int? ConversionMethod { get; }

        // ConversionMagnitude
        int? GetMagnitude(out bool settingExists);

        // Measurement Type
        int? MeasurementType { get; }

        // NullValue 
        string NullValue { get; }

        // DataLanguage
        string DataLanguage { get; }

        // ExportOptionsParameter
        bool? ExportOptionsParameter { get; }

        // ExportLabelFunction
        bool? ExportLabelFunction { get; }

        // proxy server
        string ProxyAddress { get; }

        // proxy port
        int? ProxyPort { get; }

        // language
        string ApplicationLanguage { get; }

        // user agent string
        string UserAgentString { get; }
    }
}
