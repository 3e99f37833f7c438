/*
 * Describes one group of Power BI content: its identity, a my-workspace flag and lists of
 * dashboards and reports, which stay null until assigned. ToString returns Name, so displaying the
 * object as text shows its name. Tag and SortOrder are left out of XML and JSON serialization.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace DormeRia.PowerBI.Models
{
    public class PbiGroup : IPbiElement
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public bool IsMyWorkspace { get; set; }

        public List<PbiDashboard> Dashboards { get; set; } = null;
        public List<PbiReport> Reports { get; set; } = null;

        public override string ToString()
        {
            return Name;
        }

        public PbiElementType ElementType
        {
            get { return PbiElementType.Group; }
        }

        [XmlIgnore]
        [JsonIgnore]
        public object Tag { get; set; }

        [XmlIgnore]
        [JsonIgnore]
        public int SortOrder { get; set; } = 0;

        public string Title { get; set; }
    }
}
