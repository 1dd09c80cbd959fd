/*
 * Declares workbook cleanup calls for named ranges, styles and used ranges, a prompt that takes
 * one flag per kind, and two save methods that return strings.
 */
namespace FENDALIO.Interfaces
{
    public interface ICleanUpToolAdapter
    {
        void CleanUp(string filePath);
        void OpenCleaningPrompt(bool cleanNamedranges, bool cleanStyles, bool cleanUsedRanges);
        bool CleanNamedRanges();
        bool CleanStyles();
        bool CleanUsedRanges();
        string SaveActiveWorkbook();

        string SaveAs();
    }
}
