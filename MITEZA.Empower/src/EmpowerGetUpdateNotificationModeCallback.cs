using FENDALIO.Interfaces.Empower;
using System;

namespace MITEZA.Empower
{
    /// <summary>
    /// Wraps a delegate so the interop's asynchronous result can be handled by a plain method. A
    /// null delegate is ignored.
    /// </summary>
    public class EmpowerGetUpdateNotificationModeCallback : IGetUpdateNotificationModeCallback
    {
        private Action<UpdateNotificationMode> _callbackFunction;

        /// <summary>
        /// Pass in callback function to be executed
        /// </summary>
        public EmpowerGetUpdateNotificationModeCallback(Action<UpdateNotificationMode> callbackFunction)
        {
            _callbackFunction = callbackFunction;
        }

        /// <summary>
        /// Interop calls this method with UpdateNotificationMode result.
        /// </summary>
        /// <param name="result">Result of the call</param>
        public void SendResult(UpdateNotificationMode result)
        {
            _callbackFunction?.Invoke(result);
        }
    }
}
