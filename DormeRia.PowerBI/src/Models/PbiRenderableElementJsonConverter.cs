using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DormeRia.PowerBI.Models
{
    /// <summary>
    /// CanConvert accepts every type, so attach this converter only where a renderable element
    /// is expected.
    /// </summary>
    public class PbiRenderableElementJsonConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return true;
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {

            // The "type" field picks the concrete class; a null element, and unknown, empty or
            // missing types yield null rather than an exception.
            if (reader.TokenType == JsonToken.Null)
                return null;
            JObject item = JObject.Load(reader);
            if (item["type"]?.ToString() != "")
            {
                switch (item["type"]?.ToString())
                {
                    case "Report":
                        // The page's back reference and render settings are not serialized: the
                        // page belongs to this report and renders at the report's settings.
                        var report = item.ToObject<PbiReport>(serializer);
                        if (report.Page != null)
                        {
                            report.Page.ParentReport = report;
                            report.Page.RenderSettings = report.RenderSettings;
                        }
                        return report;
                    case "Dashboard-Tile":
                        // The tile's own Type property would take the discriminator as its value.
                        item.Remove("type");
                        return item.ToObject<PbiDashboardTile>(serializer);
                    case "Report-Visual":
                        // A visual's Id and EmbedUrl are its report's, so its page gets that report back.
                        var visual = item.ToObject<PbiReportVisual>(serializer);
                        if (visual.Page != null)
                        {
                            visual.Page.ParentReport = new PbiReport { Id = visual.Id, EmbedUrl = visual.EmbedUrl, Title = (string)item["reportTitle"], Page = visual.Page };
                        }
                        return visual;
                    case "Dashboard":
                        return item.ToObject<PbiDashboard>(serializer);
                }
            }
            return null;
        }

        public override bool CanWrite => true;

        /// <summary>
        /// Writes the element's own properties after the "type" field that ReadJson reads back.
        /// </summary>
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            JObject item = JObject.FromObject(value, serializer);
            switch (((IPbiRenderableElement)value).ElementType)
            {
                case PbiElementType.Report:
                    item.AddFirst(new JProperty("type", "Report"));
                    break;
                case PbiElementType.DashboardTile:
                    item.AddFirst(new JProperty("type", "Dashboard-Tile"));
                    break;
                case PbiElementType.ReportVisual:
                    item.AddFirst(new JProperty("type", "Report-Visual"));
                    item.Add("reportTitle", ((PbiReportVisual)value).Page?.ParentReport?.Title);
                    break;
                case PbiElementType.Dashboard:
                    item.AddFirst(new JProperty("type", "Dashboard"));
                    break;
            }
            item.WriteTo(writer);
        }
    }
}
