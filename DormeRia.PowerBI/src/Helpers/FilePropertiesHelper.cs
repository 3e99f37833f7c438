using DormeRia.PowerBI.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;

namespace DormeRia.PowerBI.Helpers
{
    public class FilePropertiesHelper
    {
        /// <summary>
        /// Merge Page filters with Dashboard filters.
        /// </summary>
        /// <param name="pageFilter"></param>
        /// <param name="FilterSettingsDictionary"></param>
        /// <returns></returns>
        public static string MergeFilters(string pageFilter, Dictionary<string, PBIFilterSettingsModel> FilterSettingsDictionary)
        {

            // pageFilter is a JSON array of filters, as saved from the report. A null or empty
            // string, or the text "null" that the filter editors save for no filters, yields an
            // empty list, and invalid JSON throws.
            dynamic aux = JObject.Parse("{\"filters\":" + (string.IsNullOrWhiteSpace(pageFilter) || string.Equals(pageFilter, "null", StringComparison.OrdinalIgnoreCase) ? "[]" : pageFilter) + "}");

            // Filters are appended in dictionary enumeration order. Keys are ignored, and types
            // other than the three below add nothing.
            foreach (var item in FilterSettingsDictionary)
            {
                if (item.Value.PBIFilterType == PBIFilterType.Table) {

                    // Table and the values text are inserted unescaped. The values text must
                    // already be JSON array items, such as quoted strings.
                    var tableString = "{\r\n\t\"$schema\": \"http://powerbi.com/product/schema#basic\", \r\n\t\"target\": {\r\n\t\t\"table\": \"" + item.Value.Table + "\",\r\n\t\t\"column\": \"" + item.Value.Column + "\" \r\n\t}, \r\n\t\"filterType\": 1, \r\n\t\"operator\": \"In\", \r\n\t\"values\": [ " + item.Value.PBIFilterValuesInterpretation + " ]}";
                    aux.filters.Add(JObject.Parse(tableString));
                    continue;
                }

                if (item.Value.PBIFilterType == PBIFilterType.Range) { 
                    // The values text must be a single JSON literal. The operator is always
                    // GreaterThanOrEqual.
                    var tableString = "{\r\n\t\"$schema\": \"http://powerbi.com/product/schema#range\", \r\n\t\"target\": {\r\n\t\t\"table\": \"" + item.Value.Table + "\",\r\n\t\t\"column\": \"" + item.Value.Column + "\" \r\n\t}, \r\n \"filterType\": 2, \"operator\": \"GreaterThanOrEqual\", \r\n\t\"value\": " + item.Value.PBIFilterValuesInterpretation + "}";
                    aux.filters.Add(JObject.Parse(tableString));
                    continue;
                }

                if (item.Value.PBIFilterType == PBIFilterType.RelativeDate)
                {
                    // The count is inserted as a bare number and always means the last N days.
                    var tableString = "{\r\n\t\"$schema\": \"http://powerbi.com/product/schema#relativeDate\", \r\n\t\"target\": {\r\n\t\t\"table\": \"" + item.Value.Table + "\",\r\n\t\t\"column\": \"" + item.Value.Column + "\" \r\n\t}, \r\n \"filterType\": 4, \"operator\": \"InLast\", \r\n\t\"timeUnitsCount\": "+ item.Value.PBIRelativeDaysCount + ", \r\n" + "\t\"timeUnitType\": \"Days\"}";
                    aux.filters.Add(JObject.Parse(tableString));
                    continue;
                }
            }

            return aux.filters.ToString();
        }


        /// <summary>
        /// Format json with system default indentation and line breaks.
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public static string FormatJson(string json)
        {
            // Parsing and reserializing re-indents any valid JSON and throws on invalid input.
            var jsonFormatted = JsonConvert.DeserializeObject(json);
            return JsonConvert.SerializeObject(jsonFormatted, Formatting.Indented);
        }
    }
}
