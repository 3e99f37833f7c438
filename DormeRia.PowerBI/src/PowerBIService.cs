/*
 * Wraps the Power BI REST API: a sign-in method stores a credential on the instance, and the list
 * calls then read workspaces, reports, dashboards and tiles. The sign-in methods either store a
 * bearer token in accessToken or store a raw Authorization header in f5Authorization. Query
 * decides which of the two is sent. Every list call goes through Query, which builds the path
 * under the API base and reads the OData value array. RequestToken posts the token forms. Both use
 * Send, which turns non-success statuses and HttpRequestException into ApplicationException.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Threading.Tasks;
using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using DormeRia.PowerBI.Models;

namespace DormeRia.PowerBI
{
    public class PowerBIService
    {
        /// <summary>
        /// Base of the token endpoint; RequestToken trims any trailing slash and appends
        /// "/oauth2/token".
        /// </summary>
        readonly string authorityUrl;
        readonly string resourceUrl;
        readonly string appId;
        readonly string appSecret;
        readonly Uri resourceUri;

        /// <summary>
        /// The token got by the last Authenticate call, used when a caller passes none.
        /// </summary>
        string accessToken;

        /// <summary>
        /// Sent as the Authorization header of every REST call once set by AuthenticateWithF5.
        /// </summary>
        string f5Authorization;

        /// <summary>
        /// apiEndpoint is the REST base URL (the PowerBiApiEndpoint preference).
        /// </summary>
        public PowerBIService(string authorityUrl, string resourceUrl, string appId, string appSecret, string apiEndpoint = null)
        {
            this.authorityUrl = authorityUrl;
            this.resourceUrl = resourceUrl;
            this.appId = appId;
            this.appSecret = appSecret;
            this.resourceUri = new Uri((apiEndpoint ?? "https://api.powerbi.com").TrimEnd('/') + "/");
        }

        /// <summary>
        /// Reuses the token a command-line tool left in the file named by powerbi:TokenFile: the
        /// token itself, or JSON with an accessToken field.
        /// </summary>
        public void UpdateAuthenticationResultFromPbi()
        {
            string text;
            try
            {
                // A missing key gives a null path, and ReadAllText then throws
                // ArgumentNullException, an ArgumentException, so it is caught below.
                text = File.ReadAllText(ConfigurationManager.AppSettings["powerbi:TokenFile"]).Trim();
            }
            catch (Exception ex) when (ex is IOException || ex is ArgumentException || ex is UnauthorizedAccessException)
            {
                throw new ApplicationException("Cannot read the Power BI token file: " + ex.Message, ex);
            }
            // JSON is recognised only by a leading brace. The field lookup ignores case, so
            // "AccessToken" also matches, and a missing field yields null.
            accessToken = text.StartsWith("{") ? (string)JObject.Parse(text).GetValue("accessToken", StringComparison.OrdinalIgnoreCase) : text;
            if (string.IsNullOrEmpty(accessToken))
                throw new ApplicationException("The Power BI token file holds no token.");
        }

        /// <summary>
        /// OAuth2 password grant with powerbi:UserName and powerbi:Password.
        /// </summary>
        public void AuthenticateWithUsernameAndPassword()
        {
            accessToken = RequestToken(new Dictionary<string, string>
            {
                ["grant_type"] = "password",
                ["resource"] = resourceUrl,
                ["client_id"] = appId,
                ["username"] = ConfigurationManager.AppSettings["powerbi:UserName"],
                ["password"] = ConfigurationManager.AppSettings["powerbi:Password"]
            });
        }

        /// <summary>
        /// The value is sent verbatim, with no "Bearer" prefix. The other sign-in methods never
        /// reset it, so once set it takes precedence over any token in later queries.
        /// </summary>
        public void AuthenticateWithF5(string f5Authorization)
        {
            this.f5Authorization = f5Authorization;
        }

        /// <summary>
        /// OAuth2 client-credentials grant with the application id and secret.
        /// </summary>
        public void AuthenticateWithCredentials()
        {
            accessToken = RequestToken(new Dictionary<string, string>
            {
                ["grant_type"] = "client_credentials",
                ["resource"] = resourceUrl,
                ["client_id"] = appId,
                ["client_secret"] = appSecret
            });
        }

        /// <summary>
        /// The workspaces, with the token got by the last Authenticate call.
        /// </summary>
        public List<PbiGroup> GetGroups()
        {
            // Running the call through Task.Run means the blocking wait does not depend on the
            // caller's synchronization context. Passing null makes Query fall back to the stored
            // token.
            return Task.Run(() => GetGroups(null)).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Callers always get an empty list here, never null.
        /// </summary>
        public async Task<List<PbiReport>> GetReports(string accessToken, string groupId)
        {
            var reports = await Query<PbiReport>(accessToken, groupId, "reports");
            // Title is filled from Name so every listed kind has a common display field;
            // dashboards use DisplayName instead.
            reports.ForEach(r => r.Title = r.Name);
            return reports;
        }

        public async Task<List<PbiGroup>> GetGroups(string accessToken)
        {
            var groups = await Query<PbiGroup>(accessToken, null, "groups");
            groups.ForEach(g => g.Title = g.Name);
            return groups;
        }

        public async Task<List<PbiDashboard>> GetDashboards(string accessToken, string groupId)
        {
            var dashboards = await Query<PbiDashboard>(accessToken, groupId, "dashboards");
            dashboards.ForEach(d => d.Title = d.DisplayName);
            return dashboards;
        }

        public async Task<List<PbiDashboardTile>> GetDashboardTiles(string accessToken, string dashboardId, string groupId)
        {
            // The tile path nests under the dashboard, e.g. "dashboards/abc/tiles", and tiles get
            // no Title.
            return await Query<PbiDashboardTile>(accessToken, groupId, $"dashboards/{dashboardId}/tiles");
        }

        /// <summary>
        /// GET v1.0/myorg/[groups/{groupId}/]url; the OData list it answers, empty when it has
        /// none. Any failure is an ApplicationException.
        /// </summary>
        private async Task<List<T>> Query<T>(string accessToken, string groupId, string url)
        {
            using (var client = new HttpClient())
            {
                // An F5 header wins over both the passed token and the stored token.
                if (f5Authorization != null)
                    client.DefaultRequestHeaders.TryAddWithoutValidation("Authorization", f5Authorization);
                else if ((accessToken ?? this.accessToken) != null)
                    client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", accessToken ?? this.accessToken);

                // With groupId "g1" and url "reports" this gives "v1.0/myorg/groups/g1/reports";
                // with a null groupId it gives "v1.0/myorg/reports".
                var path = "v1.0/myorg/" + (groupId != null ? $"groups/{groupId}/" : "") + url;
                var body = await Send(client, new HttpRequestMessage(HttpMethod.Get, new Uri(resourceUri, path)));
                // Json.NET matches the "value" property to Value without regard to case. A "null"
                // body or a missing value array yields an empty list.
                return JsonConvert.DeserializeObject<ODataList<T>>(body)?.Value ?? new List<T>();
            }
        }

        private string RequestToken(Dictionary<string, string> form)
        {
            using (var client = new HttpClient())
            {
                var request = new HttpRequestMessage(HttpMethod.Post, authorityUrl.TrimEnd('/') + "/oauth2/token") { Content = new FormUrlEncodedContent(form) };
                var body = Task.Run(() => Send(client, request)).GetAwaiter().GetResult();
                // If the reply lacks access_token, this returns null and the caller stores null.
                return (string)JObject.Parse(body)["access_token"];
            }
        }

        private static async Task<string> Send(HttpClient client, HttpRequestMessage request)
        {
            try
            {
                var response = await client.SendAsync(request);
                // The body is read before the status check so that the error message can include
                // the server's reply.
                var body = await response.Content.ReadAsStringAsync();
                if (!response.IsSuccessStatusCode)
                    throw new ApplicationException($"{request.RequestUri.AbsolutePath}: {(int)response.StatusCode} {response.ReasonPhrase} {body}");
                return body;
            }
            catch (HttpRequestException ex)
            {
                throw new ApplicationException(ex.Message, ex);
            }
        }

        /// <summary>
        /// Matches the OData envelope; only the value array is kept, and other fields such as the
        /// context link are ignored.
        /// </summary>
        private class ODataList<T>
        {
            public List<T> Value { get; set; }
        }
    }
}
