using FENDALIO.Interfaces.Empower;

namespace MITEZA.Empower
{
    /// <summary>
    /// <inheritdoc cref="IGetAllowedFormatsCallback"/>
    /// </summary>
    public class EmpowerAllowedFormatsCallback : IGetAllowedFormatsCallback
    {
        private static readonly object _syncLock = new object();

        private static EmpowerAllowedFormatsCallback _instance;
        public static EmpowerAllowedFormatsCallback Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (_syncLock)
                    {
                        if (_instance == null)
                        {
                            _instance = new EmpowerAllowedFormatsCallback();
                        }
                    }
                }
                return _instance;
            }
        }

        /// <summary>
        /// Private constructor to cache Allowed Formats value in Instance
        /// </summary>
        private EmpowerAllowedFormatsCallback()
        {
            EmpowerAllowedFormats = null;
        }

        /// <summary>
        /// Returns allowed formats result, null if it has not yet been updated
        /// </summary>
        public string EmpowerAllowedFormats { get; set; }

        /// <summary>
        /// Interop calls this method with result.
        /// </summary>
        /// <param name="result">Result of the call</param>
        public void SendResult(string result)
        {
            // Stores the value as received, including null, which causes the next read to request
            // again.
            EmpowerAllowedFormats = result;
        }
    }
}
