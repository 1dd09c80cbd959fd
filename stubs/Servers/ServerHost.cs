// Stand-in for the vendor's web services (sign-in, functions, product query, storage, sharing, user profile, feature flags, error and
// usage collectors, reference data, identifier lookup, legacy login/settings/screening): one small HTTP server on 127.0.0.1 that
// routes each request by path to a service holding its own data. Start it with `mono Servers.exe [port [https]]`,
// or in-process with `new ServerHost(port).Start()`.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace Servers
{
    public class ServerHost : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly List<KeyValuePair<string, Action<HttpListenerContext>>> routes = new List<KeyValuePair<string, Action<HttpListenerContext>>>();
        private Thread loop;

        public ServerHost(int port) : this(port, false)
        {
        }

        /// <summary>
        /// With https, the server answers over TLS with a certificate for 127.0.0.1 that it makes once
        /// for its port and adds to this user's Mono trust store, so clients keep their strict checks.
        /// </summary>
        public ServerHost(int port, bool https)
        {
            this.Port = port;
            this.BaseUri = new Uri((https ? "https" : "http") + "://127.0.0.1:" + port + "/");
            if (https)
            {
                LocalCertificate.Install(port);
            }
            this.listener.Prefixes.Add(this.BaseUri.ToString());
            this.SignIn = new SignInService();
            var data = DataSet.Load();
            this.Functions = new FunctionsService(this.SignIn, data);
            this.ReferenceData = new ReferenceDataService(this.SignIn, data);
            this.Sharing = new SharingService(this.SignIn);
            var userProfiles = new UserProfileService(this.SignIn, this.Sharing);
            this.Storage = new StorageService(this.SignIn, this.Sharing);
            this.IdLookup = new IdLookupService(this.SignIn);
            this.ProductQuery = new ProductQueryService(this.SignIn, data);
            this.Legacy = new LegacyService(this.SignIn, data);
            this.FeatureFlags = new FlagService(this.SignIn);
            this.Health = new HealthService(this.SignIn);
            this.Route(SignInService.TokenPath, this.SignIn.HandleToken);
            this.Route(SignInService.JwtPath, this.SignIn.HandleJwt);
            this.Route(FunctionsService.GenixPath, this.Functions.HandleGenix);
            this.Route(StorageService.StoredObjectsPath, this.Storage.Handle);
            this.Route(ProductQueryService.ProductQueryPath, this.ProductQuery.Handle);
            this.Route(FlagService.FlagsPath, this.FeatureFlags.Handle);
            this.Route(HealthService.ErrorsPath, this.Health.HandleErrors);
            this.Route(HealthService.UsagePath, this.Health.HandleUsage);
            this.Route(SharingService.SharingPath, this.Sharing.Handle);
            this.Route(UserProfileService.ProfilePath, userProfiles.Handle);
            this.Route(IdLookupService.SearchPath, this.IdLookup.HandleSearch);
            this.Route(IdLookupService.SecurityPath, this.IdLookup.HandleSecurities);
            this.Route(IdLookupService.TransactionPath, this.IdLookup.HandleTransactions);
            this.Route(LegacyService.LoginPath, this.Legacy.HandleLogin);
            this.Route(LegacyService.SettingsPath, this.Legacy.HandleSettings);
            this.Route(LegacyService.SettingsServicePath, this.Legacy.HandleSettingsService);
            this.Route(LegacyService.ScreeningServicePath, this.Legacy.HandleScreeningService);
            this.Route(ReferenceDataService.ExcelPath, this.ReferenceData.Handle);
        }

        public int Port { get; }

        public Uri BaseUri { get; }

        public SignInService SignIn { get; }

        public FunctionsService Functions { get; }

        public SharingService Sharing { get; }

        public StorageService Storage { get; }

        public ReferenceDataService ReferenceData { get; }

        public IdLookupService IdLookup { get; }

        public ProductQueryService ProductQuery { get; }

        public LegacyService Legacy { get; }

        public FlagService FeatureFlags { get; }

        public HealthService Health { get; }

        /// <summary>The address of a path on this server.</summary>
        public Uri Address(string path)
        {
            return new Uri(this.BaseUri, path.TrimStart('/'));
        }

        public void Route(string pathPrefix, Action<HttpListenerContext> handler)
        {
            this.routes.Add(new KeyValuePair<string, Action<HttpListenerContext>>(pathPrefix, handler));
        }

        public ServerHost Start()
        {
            this.listener.Start();
            this.loop = new Thread(this.Serve) { IsBackground = true, Name = "Servers:" + this.Port };
            this.loop.Start();
            return this;
        }

        public void Dispose()
        {
            this.listener.Close();
        }

        private void Serve()
        {
            while (this.listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = this.listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }

                ThreadPool.QueueUserWorkItem(_ => this.Dispatch(context));
            }
        }

        private void Dispatch(HttpListenerContext context)
        {
            try
            {
                string path = context.Request.Url.AbsolutePath;
                foreach (var route in this.routes)
                {
                    if (path.StartsWith(route.Key, StringComparison.OrdinalIgnoreCase))
                    {
                        route.Value(context);
                        return;
                    }
                }

                Reply(context, HttpStatusCode.NotFound, "text/plain", "No service at " + path);
            }
            catch (Exception ex)
            {
                Reply(context, HttpStatusCode.InternalServerError, "text/plain", ex.Message);
            }
        }

        internal static string ReadBody(HttpListenerRequest request)
        {
            using (var reader = new StreamReader(request.InputStream, request.ContentEncoding ?? Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }

        internal static void Reply(HttpListenerContext context, HttpStatusCode status, string contentType, string body)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            context.Response.StatusCode = (int)status;
            context.Response.ContentType = contentType;
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        public static int Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8766;
            bool https = args.Length > 1 && args[1] == "https";
            using (var host = new ServerHost(port, https).Start())
            {
                Console.WriteLine("Servers listening on " + host.BaseUri);
                Thread.Sleep(Timeout.Infinite);
            }
            return 0;
        }
    }
}
