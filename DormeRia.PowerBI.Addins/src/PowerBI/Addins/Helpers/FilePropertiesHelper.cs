/*
 * Merges saved filter settings into a Power BI filter JSON array, and can pretty-print JSON.
 * MergeFilters passes the settings dictionary to
 * ReadWriteDataToFileProperties.ReadDocumentProperty. Then, for each enabled setting, it
 * overwrites the values of the filter whose target table and column match, or fills a placeholder
 * filter. A single parsed array is shared across all settings, so edits made for one setting are
 * visible when the next is merged. FormatJson only reformats JSON text with indentation.
 */
using DormeRia.PowerBI.Extensions;
using DormeRia.PowerBI.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace DormeRia.PowerBI.Addins.Helpers
{
    public class FilePropertiesHelper
    {
        public static string MergeFilters(string filtersToMerge, Dictionary<string, DormeRia.PowerBI.Models.PBIFilterSettingsModel> FilterSettingsDictionary)
        {
            //read current document filters
            ReadWriteDataToFileProperties.ReadDocumentProperty(FilterSettingsDictionary);

            // Checked after the read call, so an empty dictionary returns the input text
            // untouched.
            if (FilterSettingsDictionary.Count == 0)
                return filtersToMerge;

            // Stays null when no setting is enabled, and in that case the final serialization
            // yields the text "null".
            dynamic filters = null;

            foreach (var keyValue in FilterSettingsDictionary)
            {
                //check if the filter is enabled; a setting stored as null has nothing to merge
                if (keyValue.Value != null && keyValue.Value.Enabled)
                {
                    //check if we have active document filters
                    if (string.IsNullOrWhiteSpace(filtersToMerge) || string.Equals(filtersToMerge, "null", StringComparison.OrdinalIgnoreCase))
                    {
                        //add number of new filters with the disabled structure
                        var filtersJSON = new List<string>();
                        // One placeholder is added per dictionary entry, disabled ones included.
                        // With three settings of which two are enabled, the first fills
                        // placeholder 0, the second fills placeholder 1, and placeholder 2 keeps
                        // the #TABLE# and #COLUMN# markers.
                        for (int i = 0; i < FilterSettingsDictionary.Count; i++)
                        {
                            filtersJSON.Add(PBIFilterSettingsModel.BasicFilterStructureString);
                        }

                        //add all the filters to a json array
                        filtersToMerge = "[" + String.Join(",", filtersJSON) + "]";
                    }

                    //convert the current filters JSON into dynamic objects
                    filters = filters ?? JsonConvert.DeserializeObject(filtersToMerge);

                    for (int i = 0; i < filters.Count; i++)
                    {
                        // Table and column are compared with case-sensitive equality against the
                        // filter's target.
                        var filterCurrent = keyValue.Value?.Table.Equals(filters[i]["target"]["table"].ToString()) && keyValue.Value?.Column.Equals(filters[i]["target"]["column"].ToString());

                        if (filterCurrent)
                        {
                            JArray values = new JArray();
                            foreach (var value in keyValue.Value.Value.SplitFromQuotationMarks())
                            {
                                long number;

                                // Whole numbers become JSON numbers and anything else stays a
                                // string, so 42 becomes 42 while North or 4.5 stays "North" or
                                // "4.5".
                                if (long.TryParse(value, out number))
                                {
                                    values.Add(number);
                                }
                                else
                                {
                                    values.Add(value);
                                }
                            }
                            // Replaces any existing values, and the operator becomes In whatever
                            // it was before.
                            filters[i]["values"] = values;
                            filters[i]["operator"] = "In";
                        }
                        else if (filters[i]["target"]["table"].ToString().Equals("#TABLE#") && filters[i]["target"]["column"].ToString().Equals("#COLUMN#"))
                        {
                            //fill a placeholder filter with the document filter
                            JArray values = new JArray();
                            foreach (var value in keyValue.Value.Value.SplitFromQuotationMarks())
                            {
                                long number;

                                if (long.TryParse(value, out number))
                                {
                                    values.Add(number);
                                }
                                else
                                {
                                    values.Add(value);
                                }
                            }
                            filters[i]["target"]["table"] = keyValue.Value.Table;
                            filters[i]["target"]["column"] = keyValue.Value?.Column;
                            filters[i]["values"] = values;
                            filters[i]["operator"] = "In";
                            // Ends the scan, so each setting claims at most one placeholder, and a
                            // matching filter later in the array is not updated for this setting.
                            break;
                        }
                    }
                }
            }

            filtersToMerge = JsonConvert.SerializeObject(filters);

            return filtersToMerge;
        }

        public static string FormatJson(string json)
        {
            // parse JSON
            var parsedJson = JsonConvert.DeserializeObject(json);
            // Round-trips through a parsed object so valid JSON is re-emitted indented, while
            // invalid JSON throws from DeserializeObject.
            var formattedJson = JsonConvert.SerializeObject(parsedJson, Formatting.Indented);

            return formattedJson;
        }
    }
}
