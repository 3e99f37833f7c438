/*
 * Stores filter settings in the active Office document as custom properties, one per key. Each
 * property is named with the PowerBITilesSetting prefix plus the key and holds the settings
 * serialized as JSON. ReadDocumentProperty merges those properties into a given dictionary,
 * WriteDocumentProperty rewrites the document's properties from a dictionary, and
 * DeleteDocumentProperty removes one prefixed property or all of them. GetDocumentProperties picks
 * the active PowerPoint presentation or Word document through GlobalContext, and the read and
 * write methods do nothing for Outlook.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DormeRia.PowerBI.Models;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.PowerPoint;
using Microsoft.Office.Interop.Word;
using Newtonsoft.Json;
using DormeRia.PowerBI.Addins.AddInBase.Managers;

namespace DormeRia.PowerBI.Addins.Helpers
{
    public class ReadWriteDataToFileProperties
    {
        /// <summary>
        /// This is a mutable public static, so changing it changes which properties are read,
        /// written and deleted.
        /// </summary>
        public static string PowerBITilesSetting = "PowerBITilesSetting_";

        public static void ReadDocumentProperty(Dictionary<string, PBIFilterSettingsModel> FilterSettingsDictionary)
        {
            if (GlobalContext.TargetApplication == OfficeApplications.Outlook) return;

            var documentProperties = GetDocumentProperties();
            foreach (DocumentProperty property in documentProperties)
            {
                // The dictionary key is the property name with the prefix removed; for example,
                // "PowerBITilesSetting_Sales" gives "Sales".
                if (property.Name.StartsWith(PowerBITilesSetting, StringComparison.OrdinalIgnoreCase))
                {
                    dynamic filterSettings = JsonConvert.DeserializeObject<PBIFilterSettingsModel>(property.Value);
                    // Entries already in the dictionary win: a document property never overwrites
                    // a key the caller has already filled.
                    if (!FilterSettingsDictionary.Keys.Contains(property.Name.Replace(PowerBITilesSetting, string.Empty)))
                    {
                        FilterSettingsDictionary.Add(property.Name.Replace(PowerBITilesSetting, string.Empty), filterSettings);
                    }
                }
            }
        }

        public static void WriteDocumentProperty(DocumentProperties properties, Dictionary<string, PBIFilterSettingsModel> FilterSettingsDictionary)
        {
            if (GlobalContext.TargetApplication == OfficeApplications.Outlook) return;

            // A null name makes DeleteDocumentProperty remove every custom property, not only the
            // prefixed ones, before the dictionary is written back.
            DeleteDocumentProperty(properties, null);
            foreach (KeyValuePair<String, PBIFilterSettingsModel> pair in FilterSettingsDictionary)
            {
                string jsonPair = JsonConvert.SerializeObject(pair.Value);
                // The arguments are the name, LinkToContent = false, the string type, and the JSON
                // value.
                properties.Add(PowerBITilesSetting + pair.Key, false, MsoDocProperties.msoPropertyTypeString, jsonPair);
            }
        }


        public static void DeleteDocumentProperty(DocumentProperties properties, string name)
        {
            // The properties are listed first: deleting while the collection is walked by index
            // would skip the property after each deleted one.
            foreach (DocumentProperty property in properties.Cast<DocumentProperty>().ToList())
            {
                if (String.IsNullOrEmpty(name))
                {
                    property.Delete();
                    continue;
                }

                // With a name given, only the property whose name equals the prefix plus that
                // name, ignoring case, is deleted.
                if (property.Name.Equals(PowerBITilesSetting + name, StringComparison.InvariantCultureIgnoreCase))
                {
                    property.Delete();
                }
            }
        }

        public static DocumentProperties GetDocumentProperties()
        {
            dynamic applicationObject = GlobalContext.Application;

            // Only the PowerPoint and Word cases return a collection; any other application gets
            // this null.
            DocumentProperties properties = null;
            switch (GlobalContext.TargetApplication)
            {
                case OfficeApplications.Powerpoint:

                    var pptApp = applicationObject as Microsoft.Office.Interop.PowerPoint.Application;
                    return pptApp.ActivePresentation.CustomDocumentProperties;

                case OfficeApplications.Word:
                    var wordApp = applicationObject as Microsoft.Office.Interop.Word.Application;
                    return wordApp.Application.ActiveDocument.CustomDocumentProperties;
            }

            return properties;

        }

    }
}
