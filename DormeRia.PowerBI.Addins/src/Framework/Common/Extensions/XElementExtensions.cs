namespace DormeRia.Framework.Common.Extensions
{
    using System.Xml.Linq;

    public static class XElementExtensions
    {
        /// <summary>
        /// The first child element with that name, or null.
        /// </summary>
        public static XElement GetElement(this XElement element, string name)
        {
            return element.Element(name);
        }

        /// <summary>
        /// The value of the first child element with that name, or null when there is none.
        /// </summary>
        public static string GetElementValue(this XElement element, string name)
        {
            return element.Element(name)?.Value;
        }

        /// <summary>
        /// The value of the attribute, or null when the element does not have it.
        /// </summary>
        public static string GetAttributeValue(this XElement element, string name)
        {
            return element.Attribute(name)?.Value;
        }
    }
}
