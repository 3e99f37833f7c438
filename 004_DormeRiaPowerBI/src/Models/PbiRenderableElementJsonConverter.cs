using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DormeRia.PowerBI.Models
{
    /// <summary>
    /// CanConvert accepts every type, so attach this converter only where a tile or report element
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

            // The "type" field picks the concrete class; unknown, empty or missing types yield
            // null rather than an exception.
            JObject item = JObject.Load(reader);
            if (item["type"]?.ToString() != "")
            {
                switch (item["type"]?.ToString())
                {
                    case "Report":
                        return item.ToObject<PbiReport>(serializer);
                    case "Dashboard-Tile":
                        return item.ToObject<PbiDashboardTile>(serializer);
                }
            }
            return null;
        }

        /// <summary>
        /// Writing is claimed but produces nothing, so serializing through this converter emits no
        /// value.
        /// </summary>
        public override bool CanWrite => true;

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
        }
    }
}
