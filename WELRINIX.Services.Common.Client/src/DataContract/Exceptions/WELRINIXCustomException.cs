/*
 * Base exception that carries a resource id with format arguments for its message, plus an integer
 * Severity, and keeps all three through serialization. Source is set to a short tag.
 */
namespace WELRINIX.Services.Common.Client.DataContract.Exceptions
{
    using System;
    using System.Runtime.Serialization;

    [Serializable]
    public class WELRINIXCustomException : Exception
    {
        /// <summary>
        /// Called with no arguments, it uses a generic retry message and its resource id. The
        /// params arguments become MessageResourceArguments, an empty array when none are given.
        /// Severity starts at Error, 100.
        /// </summary>
        public WELRINIXCustomException(string message = "There was an error processing your request.  Please try again.", string messageResourceId = "ErrorProcessingRequestCaption", string source = "#ERROR", params object[] arguments) : base(message)
        {
            this.Source = source;
            this.MessageResourceId = messageResourceId;
            this.MessageResourceArguments = arguments;
            this.Severity = (int)ErrorSeverityLevel.Error;
        }

        protected WELRINIXCustomException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            this.MessageResourceId = info.GetString("MessageResourceId");
            this.MessageResourceArguments = (object[])info.GetValue("MessageResourceArguments", typeof(object[]));
            try
            {
                // GetInt32 throws when the entry is absent, so data written without a Severity
                // still loads and falls back to Error.
                this.Severity = info.GetInt32("Severity");
            }
            catch (Exception)
            {
                this.Severity = (int)ErrorSeverityLevel.Error;
            }
        }

        public string MessageResourceId { get; protected internal set; }

        public object[] MessageResourceArguments { get; private set; }

        public int Severity { get; set; }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            base.GetObjectData(info, context);

            // These entry names must match the ones read back in the serialization constructor.
            info.AddValue("MessageResourceId", this.MessageResourceId, typeof(String));
            info.AddValue("MessageResourceArguments", this.MessageResourceArguments, typeof(Object[]));
            info.AddValue("Severity", this.Severity, typeof(int));
        }
    }
}
