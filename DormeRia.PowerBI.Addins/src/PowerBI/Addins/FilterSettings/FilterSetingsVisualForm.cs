/*
 * A filter-settings form bound to one renderable element, which reads and saves a string-keyed
 * dictionary of filter settings held either on a report visual or on a report's page. The public
 * constructor chains to the private one, so every instance starts with its visual properties
 * hidden. When the element holds no settings yet, reads fall back to FilterSettingsStorage. Saves
 * only assign the given dictionary to the element.
 */
using System.Collections.Generic;
using DormeRia.PowerBI.Models;

namespace DormeRia.PowerBI.Addins.FilterSettings
{
    public class FilterSetingsVisualForm :  FilterSettingsBaseForm
    {
        public IPbiRenderableElement PbiElement { get; }

        FilterSetingsVisualForm()
        {
            this.HideVisualProperties();
        }

        public FilterSetingsVisualForm(IPbiRenderableElement pbiElement) :this()
        {
            // A null element closes the form at once and leaves PbiElement null. Reads then return
            // an empty dictionary, and saves do nothing.
            if(pbiElement == null)
            {
                this.Close();
                return;
            }
            this.PbiElement = pbiElement;
        }

        public override Dictionary<string, PBIFilterSettingsModel> ReadFilterSettings()
        {
            if (this.PbiElement is PbiReportVisual visual)
            {
                return visual.FilterSettings ?? FilterSettingsStorage.ReadFilterSettings();
            }
            else if (this.PbiElement is PbiReport report && report.Page != null)
            {
                return report.Page.FilterSettings ?? FilterSettingsStorage.ReadFilterSettings();
            }

            return new Dictionary<string, PBIFilterSettingsModel>();
        }

        public override void SaveFilterSettings(Dictionary<string, PBIFilterSettingsModel> filterSettings)
        {
            if (this.PbiElement is PbiReportVisual visual)
            {
                visual.FilterSettings = filterSettings;
            }
            else if (this.PbiElement is PbiReport report && report.Page != null)
            {
                report.Page.FilterSettings = filterSettings;
            }
        }
    }
}
