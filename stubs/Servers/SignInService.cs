// Stand-in for the vendor's sign-in service: a plain sign-in that hands any user a bearer token (and
// its expiry), also as the office tools' JWT for a user's claims, and later tells the other stand-in
// services whether a presented token is one it issued.
using System;
using System.Collections.Concurrent;
using System.Net;
using System.Web;

namespace Servers
{
    public class SignInService
    {
        public const string TokenPath = "/signin/token";

        private readonly ConcurrentDictionary<string, Tuple<string, DateTime>> issued = new ConcurrentDictionary<string, Tuple<string, DateTime>>();

        public TimeSpan Lifetime { get; set; } = TimeSpan.FromHours(1);

        /// <summary>POST username=...: answers {"access_token", "expires_in", "token_type"}.</summary>
        public void HandleToken(HttpListenerContext context)
        {
            if (context.Request.HttpMethod != "POST")
            {
                ServerHost.Reply(context, HttpStatusCode.MethodNotAllowed, "text/plain", "POST a username");
                return;
            }

            var form = HttpUtility.ParseQueryString(ServerHost.ReadBody(context.Request));
            string user = form["username"];
            if (string.IsNullOrEmpty(user))
            {
                ServerHost.Reply(context, HttpStatusCode.BadRequest, "text/plain", "username missing");
                return;
            }

            string token = this.Issue(user);
            ServerHost.Reply(context, HttpStatusCode.OK, "application/json",
                "{\"access_token\":\"" + token + "\",\"token_type\":\"Bearer\",\"expires_in\":" + (int)this.Lifetime.TotalSeconds + "}");
        }

        public const string JwtPath = "/apigw/office-tools-jwt";

        private const string UserDataClaim = "http://schemas.microsoft.com/ws/2008/06/identity/claims/userdata";

        /// <summary>
        /// POST {userdata claim: JSON of {FirstName, LastName, Email, Groups}}: answers a token issued to
        /// that e-mail as plain text; 400 when the claim or its e-mail is missing.
        /// </summary>
        public void HandleJwt(HttpListenerContext context)
        {
            string email = null;
            try
            {
                var claim = (string)Newtonsoft.Json.Linq.JObject.Parse(ServerHost.ReadBody(context.Request))[UserDataClaim];
                email = claim == null ? null : (string)Newtonsoft.Json.Linq.JObject.Parse(claim)["Email"];
            }
            catch (Newtonsoft.Json.JsonException)
            {
            }

            if (string.IsNullOrEmpty(email))
            {
                ServerHost.Reply(context, HttpStatusCode.BadRequest, "text/plain", "userdata claim with an Email missing");
                return;
            }

            ServerHost.Reply(context, HttpStatusCode.OK, "text/plain", this.Issue(email));
        }

        public string Issue(string user)
        {
            string token = Convert.ToBase64String(Guid.NewGuid().ToByteArray()).TrimEnd('=').Replace('+', '-').Replace('/', '_');
            this.issued[token] = Tuple.Create(user, DateTime.UtcNow + this.Lifetime);
            return token;
        }

        /// <summary>The user a request's "Authorization: Bearer" token was issued to; null when none or expired.</summary>
        public string Authorize(HttpListenerRequest request)
        {
            string header = request.Headers["Authorization"];
            if (header == null || !header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }

            Tuple<string, DateTime> grant;
            if (!this.issued.TryGetValue(header.Substring(7).Trim(), out grant) || grant.Item2 <= DateTime.UtcNow)
            {
                return null;
            }

            return grant.Item1;
        }
    }
}
