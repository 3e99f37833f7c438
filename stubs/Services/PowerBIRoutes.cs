// Stand-in for the Azure AD token endpoint (POST <authority>/oauth2/token) and the Power BI REST API
// (GET /v1.0/myorg/[groups/{id}/](groups|reports|dashboards|dashboards/{id}/tiles)), serving a JSON catalog file.
// Arguments after the port: catalog=<file> user=<name> password=<password> appid=<id> appsecret=<secret> [token=<token>] [f5=<authorization>].
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Services
{
    public static class PowerBIRoutes
    {
        public static void Register(Routes routes, string[] args)
        {
            var options = args.Skip(1).Select(a => a.Split(new[] { '=' }, 2)).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1]);
            string Option(string name) => options.TryGetValue(name, out var value) ? value : null;
            // Tokens issued here never expire and are never revoked. Azure AD's access tokens stop
            // working once their lifetime runs out, and this server itself announces that lifetime
            // as 3600 seconds in expires_in.
            var issued = new ConcurrentDictionary<string, bool>();
            if (Option("token") != null) issued[Option("token")] = true;

            routes.Add("POST", "(/[^/]+)*/oauth2/token", (context, match) =>
            {
                var form = ParseForm(Routes.ReadBody(context));
                string Field(string name) => form.TryGetValue(name, out var value) ? value : null;
                bool granted = Field("client_id") == Option("appid") && Option("appid") != null && (
                    Field("grant_type") == "password" && Field("username") == Option("user") && Field("password") == Option("password") && Option("user") != null ||
                    Field("grant_type") == "client_credentials" && Field("client_secret") == Option("appsecret") && Option("appsecret") != null);
                if (!granted)
                {
                    Routes.Reply(context, 400, JsonConvert.SerializeObject(new { error = "invalid_grant", error_description = "The user, password or application is not the one this server knows." }), "application/json");
                    return;
                }
                var token = Guid.NewGuid().ToString("N");
                issued[token] = true;
                Routes.Reply(context, 200, JsonConvert.SerializeObject(new { token_type = "Bearer", access_token = token, expires_in = "3600", resource = Field("resource") }), "application/json");
            });

            // The pattern also accepts groups/{id}/groups, a route the REST API does not have. For
            // it, this stub checks that the group exists and then lists every group.
            routes.Add("GET", "/v1.0/myorg/(groups/([^/]+)/)?(groups|reports|dashboards|dashboards/([^/]+)/tiles)", (context, match) =>
            {
                var authorization = context.Request.Headers["Authorization"] ?? "";
                bool allowed = (Option("f5") != null && authorization == Option("f5")) ||
                    (authorization.StartsWith("Bearer ") && issued.ContainsKey(authorization.Substring(7)));
                if (!allowed)
                {
                    Routes.Reply(context, 401, "The access token is missing or was not issued by this server.");
                    return;
                }

                // The catalog: {"myWorkspace": {"reports": [...], "dashboards": [{..., "tiles": [...]}]}, "groups": [{"id", "name", "reports", "dashboards"}]}
                var catalog = JObject.Parse(File.ReadAllText(Option("catalog")));
                var workspace = match.Groups[1].Success ? catalog["groups"].FirstOrDefault(g => (string)g["id"] == match.Groups[2].Value) : catalog["myWorkspace"];
                var dashboard = workspace?["dashboards"].FirstOrDefault(d => (string)d["id"] == match.Groups[4].Value);
                if (workspace == null || match.Groups[4].Success && dashboard == null)
                {
                    Routes.Reply(context, 404, "No such workspace or dashboard.");
                    return;
                }

                // Lists leave out what the REST API serves on its own route: a group's reports and dashboards, a dashboard's tiles.
                var list = match.Groups[4].Success ? dashboard["tiles"]
                    : match.Groups[3].Value == "groups" ? Without(catalog["groups"], "reports", "dashboards")
                    : match.Groups[3].Value == "reports" ? workspace["reports"]
                    : Without(workspace["dashboards"], "tiles");
                Routes.Reply(context, 200, new JObject { ["value"] = list }.ToString(), "application/json");
            });
        }

        private static JArray Without(JToken items, params string[] keys)
        {
            var copy = (JArray)items.DeepClone();
            foreach (JObject item in copy)
                foreach (var key in keys)
                    item.Remove(key);
            return copy;
        }

        private static Dictionary<string, string> ParseForm(string body)
        {
            return body.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries).Select(p => p.Split(new[] { '=' }, 2))
                .ToDictionary(p => WebUtility.UrlDecode(p[0]), p => p.Length > 1 ? WebUtility.UrlDecode(p[1]) : "");
        }
    }
}
