/*
 * Holds one compile-time constant, a COM ProgID string. Callers inline it when they compile, so
 * any change requires rebuilding them.
 */
namespace WELRINIX.Clients.Office.Word
{
    public static class WordConstants
    {
        public const string MitezaOfficeToolsComAddinProgId = "MITEZA.WordShell";
    }
}
