// Stand-in for the licence server (POST <base>/license/api/v3/License/<action>): it refuses every request. Its health
// probe (GET <base>/license/api/v3/License/Health) answers that the server is up.
namespace Services
{
    public static class LicenseRoutes
    {
        public static void Register(Routes routes, string[] args)
        {
            routes.Add("POST", "/license/api/v3/License/(Activate|Deactivate|LicenseBasicInfo|LicenseInfo)", (context, match) =>
            {
                Routes.ReadBody(context);
                Routes.Reply(context, 403, match.Groups[1].Value + " refused: this licence server accepts no licence key.");
            });
            routes.Add("GET", "/license/api/v3/License/Health", (context, match) => Routes.Reply(context, 200, "Healthy"));
        }
    }
}
