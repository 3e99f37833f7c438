// Stand-in for the leads server (POST <LeadsApiUrl>, default path /leads/api/v1/Leads): it takes the lead's JSON, prints it
// and answers 200.
using System;
using Newtonsoft.Json.Linq;

namespace Services
{
    public static class LeadsRoutes
    {
        public static void Register(Routes routes, string[] args)
        {
            routes.Add("POST", "/leads/api/v1/Leads", (context, match) =>
            {
                var lead = JObject.Parse(Routes.ReadBody(context));
                Console.WriteLine("Lead " + lead["Source"] + " for " + lead["Application"] + ": " + lead.ToString(Newtonsoft.Json.Formatting.None));
                Routes.Reply(context, 200, "Lead registered.");
            });
        }
    }
}
