/*
 * Cuts an embed URL at its first ampersand, keeping the path and the first query parameter; a URL
 * with no ampersand comes back unchanged.
 */
using DormeRia.PowerBI.Models;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Net.Http;

namespace DormeRia.PowerBI.Helpers
{
    public static class PBIRenderHelper
    {
        public static string GetEmbedURLWithouConfig(string embedUrl)
        {
            // For example, "report?id=1&config=x" becomes "report?id=1", since only the text from
            // the first "&" onward is removed.
            var configIndex = embedUrl.IndexOf("&");
            var embedURLWithouConfig = configIndex >= 0 ? embedUrl.Remove(configIndex) : embedUrl;

            return embedURLWithouConfig;
        }
    }
}
