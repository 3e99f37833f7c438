/*
 * Normalizes a JSON array of Power BI filters held in the caller's string. An element with no
 * "$schema" gets the basic schema and is skipped. A basic-schema element whose "values" holds
 * exactly one entry and has no "operator" gets "In". The edited array is written back to the
 * string. If parsing or any later step throws, the exception is swallowed and the string is left
 * as it was.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Linq;

namespace DormeRia.PowerBI.Models
{
    public class PBIFilterValidator
    {
        /// <summary>
        /// Fix common mistakes in filters used with PB iAPI
        /// </summary>
        public static void FixCommonPBIFilterMistakes(ref string filters)
        {
            try
            {
                JArray jarrayObj = JArray.Parse(filters);


                foreach (var item in jarrayObj)
                {
                    if (item["$schema"] == null)
                    {
                        item["$schema"] = "http://powerbi.com/product/schema#basic";
                        continue;
                    }

                    var filterType = item["$schema"].ToString();

                    if (filterType == "http://powerbi.com/product/schema#basic")
                    {
                        if (item["values"] != null)
                        {
                            var filterValues = item["values"].ToArray();

                            if (filterValues.Length == 1 && item["operator"] == null)
                                item["operator"] = "In";
                        }
                    }
                }

                filters = JsonConvert.SerializeObject(jarrayObj);
            }
            catch (Exception)
            {
            }
        }
    }
}
