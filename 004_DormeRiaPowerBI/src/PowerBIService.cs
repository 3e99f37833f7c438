using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Net.Http;
using Newtonsoft.Json;
using DormeRia.PowerBI.Models;

namespace DormeRia.PowerBI
{
    public class PowerBIService
    {
        readonly string authorityUrl;
        readonly string resourceUrl;
        readonly string appId;
        readonly string appSecret;
        readonly Uri resourceUri;

        /// <summary>
        /// The constructor arguments are not stored, so the readonly fields keep their default
        /// values.
        /// </summary>
        public PowerBIService(string authorityUrl, string resourceUrl, string appId, string appSecret)
        {

        }

        /// <summary>
        /// Callers always get an empty list here, never null.
        /// </summary>
        public async Task<List<PbiReport>> GetReports(string accessToken, string groupId)
        {
            return new List<PbiReport>();
        }

        public async Task<List<PbiGroup>> GetGroups(string accessToken)
        {
            return new List<PbiGroup>();
        }

        public async Task<List<PbiDashboard>> GetDashboards(string accessToken, string groupId)
        {
            return new List<PbiDashboard>();
        }

        public async Task<List<PbiDashboardTile>> GetDashboardTiles(string accessToken, string dashboardId, string groupId)
        {
            return new List<PbiDashboardTile>();
        }

        /// <summary>
        /// The client is disposed when the using block exits, and default(T) is null for reference
        /// types.
        /// </summary>
        private async Task<T> Query<T>(string accessToken, string groupId, string url)
        {
            using (var client = new HttpClient())
            {
                return default(T);
            }
        }
    }
}
