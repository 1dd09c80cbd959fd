/*
 * Registered through RegisterRibbonStateCallback; it receives two argument-less notices, one when
 * allowed formats change and one when the ribbon state changes.
 */
namespace FENDALIO.Interfaces.Empower
{
    using System.Runtime.InteropServices;

    [Guid("3DE547A0-2B98-4161-A5D0-C84D9119AADB")]
    [ComVisible(true)]
    public interface IRibbonStateCallback
    {
        [DispId(1)]
        void AllowedFormatsChanged();

        [DispId(2)]
        void RibbonStateChanged();
    }
}
