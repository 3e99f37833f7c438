using System.Xml.Linq;
using DorviLin.Licensing.Exceptions;

namespace DorviLin.Licensing.Extensions
{
    /// <summary>
    /// Reads elements of a document by a path of names from the root element down.
    /// </summary>
    public static class XDocumentExtensions
    {
        /// <summary>
        /// Null when any element of the path is missing.
        /// </summary>
        private static XElement FindElement(XDocument doc, XName[] path)
        {
            XContainer current = doc;
            foreach (XName name in path)
            {
                current = current?.Element(name);
            }

            return current as XElement;
        }

        public static XElement GetElement(this XDocument doc, XName[] path)
        {
            XElement element = FindElement(doc, path);
            if (element == null)
                throw new LicensingException("Cannot find element: '" + string.Join("/", (object[])path) + "'");

            return element;
        }

        public static string GetElementValue(this XDocument doc, XName[] path)
        {
            return doc.GetElement(path).Value;
        }

        public static string TryGetElementValue(this XDocument doc, XName[] path)
        {
            return FindElement(doc, path)?.Value;
        }
    }
}
