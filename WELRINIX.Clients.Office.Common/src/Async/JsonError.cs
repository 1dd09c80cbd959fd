/*
 * The error payload sent to the browser. ExceptionToJsonError fills every property except Message,
 * and sets MessageArguments only for custom exceptions.
 */
namespace WELRINIX.Clients.Office.Common.Async
{
    public class JsonError
    {
        public string DebugMessage { get; set; }
        public string Message { get; set; }
        public string ResourceId { get; set; }
        public bool SuppressReport { get; set; }
        public string Stack { get; set; }
        public object[] MessageArguments { get; set; }
    }
}
