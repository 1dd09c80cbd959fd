/*
 * Fixed string ids for the built-in cycles, written as GUID text. Some names end in Id and some do
 * not, so callers must use the names exactly as declared.
 */
namespace FENDALIO.QuickKeysCycles
{
    public static class ProprietaryCycleIds
    {
        /// <summary>
        /// Const fields are copied into every assembly that references them at compile time, so if
        /// a value here changes, those assemblies keep the old text until they are rebuilt.
        /// </summary>
        public const string BlueBlackCycleId = "1BADE89E-6F43-4099-AB94-57D4E3C9DE45";
        public const string FontColorCycleId = "0B36A8B2-C0D7-4498-A929-DB9CEBD60591";
        public const string NumberCycleId = "E8126A9C-72E0-41D2-9CA1-3DA40CC146EF";
        public const string PercentCycleId = "43750D0B-5EB9-4ED2-B5A7-9E255B2079EE";
        public const string CurrencyCycle = "A06DFC03-4955-4648-9EA7-531F06F9CC87";
        public const string AutoColorCycle = "95768B83-6975-4791-812D-6777B49A01A4";
        public const string VerticalAlignmentCycle = "2FB16FCE-7568-476C-893B-162C89DD9804";
        public const string FillColorCycle = "AD10BE30-31A2-45CF-9F91-1637AB7C4E52";
        public const string UnderlineCycle = "C8C24B55-3B1D-445D-94A6-76EADDDA4773";
        public const string BorderCycle = "A42AA941-87CF-4A67-8689-F29290F0AC9C";
        public const string MultipleCycle = "515A0B74-E176-4106-9251-5131DB4160AC";
        public const string DateCycle = "B0E07308-66D6-4711-9E04-05D11CB98F3E";
    }
}
