namespace DormeRia.Framework.Common.Utils
{
    using System;
    using System.IO;
    using System.Runtime.Serialization;
    using System.Xml;

    /// <summary>Helper methods for serialization of objects. </summary>
    public static class DataContractSerializationHelper
    {
        /// <summary>Serializes the object to an xml given a specific type.</summary>
        /// <typeparam name="T">    Generic type parameter.</typeparam>        
        /// <returns>The serialized object as an xml.</returns>
        public static string Serialize<T>(T obj)
        {
            if (obj == null)
            {
                throw new ArgumentNullException("obj");
            }

            // The serializer is built from the static type T, not the runtime type of obj, so an
            // instance of a derived type must be a known type of T or WriteObject throws.
            var serializer = new DataContractSerializer(typeof(T));

            using (StringWriter stringWriter = new StringWriter())
            using (XmlTextWriter xmlTextWriter = new XmlTextWriter(stringWriter))
            {
                serializer.WriteObject(xmlTextWriter, obj);

                return stringWriter.ToString();
            }
        }

        /// <summary>Deserializes an xml to an object of a specific type.</summary>
        /// <typeparam name="T">    Generic type parameter.</typeparam>
        /// <param name="xml">  The xml.</param>
        /// <returns>The deserialized object.</returns>
        public static T Deserialize<T>(string xml)
        {
            // An empty string is rejected as well as null, both with ArgumentNullException.
            if (string.IsNullOrEmpty(xml))
            {
                throw new ArgumentNullException("xml");
            }   

            var serializer = new DataContractSerializer(typeof(T));

            using (StringReader stringReader = new StringReader(xml))
            using (XmlTextReader xmlReader = new XmlTextReader(stringReader))
            {
                // The root element must match the data contract name and namespace of T, otherwise
                // ReadObject throws a SerializationException.
                return (T)serializer.ReadObject(xmlReader);
            }
        }
    }
}
