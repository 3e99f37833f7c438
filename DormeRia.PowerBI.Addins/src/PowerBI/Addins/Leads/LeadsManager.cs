/*
 * Records a trial lead from a signed-in user's details and sends it to the leads service on a
 * background task. A process-wide cache keyed by the UTC date makes later calls on the same day
 * return without sending. ClearLeadCache empties it so that the next call sends again. CreateLead
 * builds the lead's name from the user's given and family names, falling back to the displayable
 * id.
 */
using System;
using System.Collections.Concurrent;
using System.Configuration;
using System.Threading.Tasks;
using DorviLin.Leads.Models;
using DorviLin.Leads.Services;
using Microsoft.IdentityModel.Clients.ActiveDirectory;
using Serilog;

namespace DormeRia.PowerBI.Addins.Leads
{
    public static class LeadsManager
    {
        /// <summary>
        /// Keys are UTC dates with a zero time, so each key stands for a whole day; entries leave
        /// only through ClearLeadCache.
        /// </summary>
        private static ConcurrentDictionary<DateTime, Lead> LeadsManagerCache = new ConcurrentDictionary<DateTime, Lead>();
        private const string LeadApplication = "Power BI Tiles Desktop";
        private const string LeadTrial = "TRIAL";

        public static void RegisterTrial(UserInfo userInformation)
        {
            // Once today has an entry, calls do nothing until the UTC date changes or the cache is
            // cleared.
            if (LeadsManagerCache.ContainsKey(DateTime.UtcNow.Date))
            {
                return;
            }

            var lead = CreateLead(userInformation);
            // The entry is added before sending, so the day counts as done whatever the service
            // call later does.
            LeadsManagerCache.TryAdd(DateTime.UtcNow.Date, lead);

            try
            {
                // The task is not awaited, so RegisterTrial returns before the service responds.
                Task.Factory.StartNew(() =>
                {
                    // The service URL is read from the LeadsApiUrl app setting each time a lead is
                    // sent.
                    var leadsService = new LeadsService(new LeadsServiceOptions { LeadsApiUrl = ConfigurationManager.AppSettings["LeadsApiUrl"] });
                    leadsService.RegisterLead(lead);
                });
            }
            catch (Exception e)
            {
                Log.Error(e, nameof(RegisterTrial));
            }
        }

        private static Lead CreateLead(UserInfo userInformation)
        {
            var name = string.Empty;
            // For example, given "X" and family "Y" gives "X Y"; given "X" alone gives "X"; no
            // given name uses DisplayableId even when a family name is set.
            if (!string.IsNullOrEmpty(userInformation?.GivenName) && !string.IsNullOrEmpty(userInformation?.FamilyName))
            {
                name = userInformation?.GivenName + " " + userInformation?.FamilyName;
            }
            else if (!string.IsNullOrEmpty(userInformation?.GivenName) && string.IsNullOrEmpty(userInformation?.FamilyName))
            {
                name = userInformation?.GivenName;
            }
            else
            {
                name = userInformation?.DisplayableId;
            }

            // Email is the DisplayableId, and the fields not known here are empty strings; a null
            // userInformation gives a null name and email.
            return new Lead
            {
                Application = LeadApplication,
                Name = name,
                Email = userInformation?.DisplayableId,
                Source = LeadTrial,
                Message = string.Empty,
                Company = string.Empty,
                Country = string.Empty,
                PhoneNumber = string.Empty
            };
        }

        /// <summary>
        /// Clears the cache of the leads
        /// </summary>
        public static void ClearLeadCache()
        {
            // After clearing, the next RegisterTrial call on the same day sends a new lead.
            LeadsManagerCache.Clear();
        }
    }
}
