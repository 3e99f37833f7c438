/*
 * Names a lazy group element by title; Tag holds any object and is left out of XML and JSON.
 */
using Newtonsoft.Json;
using System.Xml.Serialization;

namespace DormeRia.PowerBI.Models
{
    public class PbiLazyGroup : IPbiElement
    {
        public PbiElementType ElementType { get { return PbiElementType.LazyGroup; } }

        [XmlIgnore, JsonIgnore]
        public object Tag { get; set; }

        public string Title { get; set; }
    }
}
