using System.Collections.Generic;
using DormeRia.PowerBI.Addins.Helpers;
using DormeRia.PowerBI.Models;

namespace DormeRia.PowerBI.Addins.FilterSettings
{
    /// <summary>
    /// The filter settings stored in the active document's custom properties, which apply to
    /// every Power BI item of the document.
    /// </summary>
    public static class FilterSettingsStorage
    {
        public static Dictionary<string, PBIFilterSettingsModel> ReadFilterSettings()
        {
            var filterSettings = new Dictionary<string, PBIFilterSettingsModel>();
            ReadWriteDataToFileProperties.ReadDocumentProperty(filterSettings);
            return filterSettings;
        }

        /// <summary>
        /// Replaces the document's stored settings with the given ones.
        /// </summary>
        public static void SaveFilterSettings(Dictionary<string, PBIFilterSettingsModel> filterSettings)
        {
            ReadWriteDataToFileProperties.WriteDocumentProperty(ReadWriteDataToFileProperties.GetDocumentProperties(), filterSettings);
        }
    }
}
