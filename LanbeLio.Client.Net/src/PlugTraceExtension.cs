using System;
using System.Diagnostics;
using System.IO;
using System.Web.Services.Protocols;
using FENDALIO.Logging;

namespace LanbeLio.Client.Net
{
    /// <summary>
    /// SOAP extension that traces each stage of every web service call (on when DebugSoap is set).
    /// </summary>
    public class PlugTraceExtension : SoapExtension
    {
        public override object GetInitializer(LogicalMethodInfo methodInfo, SoapExtensionAttribute attribute)
        {
            // No per-method state, so Initialize always receives null.
            return null;
        }

        public override object GetInitializer(Type serviceType)
        {
            return null;
        }

        public override void Initialize(object initializer)
        {
        }

        public override Stream ChainStream(Stream stream)
        {
            // Returns the same stream, so the message body is neither copied nor changed.
            return stream;
        }

        public override void ProcessMessage(SoapMessage message)
        {
            // Called once per stage, so each call logs several entries, all under event id 125.
            TraceLogger.Instance.Get(TraceCategory.MiscServices).TraceEvent(TraceEventType.Verbose, 125,
                "SOAP " + message.Stage + " " + message.Action + " " + message.Url);
        }
    }
}
