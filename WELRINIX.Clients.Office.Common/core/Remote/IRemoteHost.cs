using System;

namespace WELRINIX.Clients.Office.Common.Remote
{
    /// <summary>
    /// The remoting server object in the host process, as the Office process sees it.
    /// </summary>
    public interface IRemoteHost : IDisposable
    {
        int CloseDelay { get; set; }

        int CallbackFrequency { get; set; }

        string UserAgentString { get; set; }

        int? ProcessId { get; set; }

        string ChannelId { get; set; }

        bool Disposing { get; }

        IRemoteHostProvider RemoteHostProvider { get; set; }

        void RequestShutdown(string reason);

        void ForceKill(string reason);

        T CreateInstance<T>(params object[] args) where T : MarshalByRefObject;

        T CreateWindowInstance<T>(params object[] args) where T : MarshalByRefObject;

        T GetWellknownService<T>(string serviceName = null);

        void DisconnectObject(MarshalByRefObject obj);
    }
}
