using System.Net.Http;
using System.Text;
using DorviLin.Leads.Models;
using Newtonsoft.Json;

namespace DorviLin.Leads.Services
{
    /// <summary>
    /// Client for the remote leads service: each lead is a blocking POST of its JSON to the
    /// configured address.
    /// </summary>
    public class LeadsService
    {
        private string LeadsApiUrl { get; }

        public LeadsService(LeadsServiceOptions options)
        {
            // A null options object or a blank URL falls back to the built-in default address.
            LeadsApiUrl = options?.LeadsApiUrl;
            if (string.IsNullOrWhiteSpace(LeadsApiUrl))
                LeadsApiUrl = "https://leads-server.example/leads/api/v1/Leads";
        }

        /// <summary>
        /// Throws when the service cannot be reached or does not accept the lead.
        /// </summary>
        public void RegisterLead(Lead lead)
        {
            using (var httpClient = new HttpClient())
            {
                var content = new StringContent(JsonConvert.SerializeObject(lead), Encoding.UTF8, "application/json");
                httpClient.PostAsync(LeadsApiUrl, content).GetAwaiter().GetResult().EnsureSuccessStatusCode();
            }
        }
    }
}
