/*
 * A result that carries a settable integer company id for real-time data.
 */
namespace LanbeLio.OfficeFormulas.Results
{
    public interface IRealTimeResult
    {
        int RealTimeCompanyID { get; set; }
    }
}
