namespace DormeRia.Framework.Common.Utils
{
    using System;
    using System.Collections.Concurrent;
    using System.IO;
    using System.Text;
    using System.Xml;
    using System.Xml.Serialization;

    /// <summary>Helper methods for composition of objects from/to xml. </summary>
    public static class XmlSerializationHelper
    {
        /// <summary>
        /// The default encoding.
        /// </summary>
        public static Encoding DefaultEncoding = Encoding.UTF8; // Use UTF8 for the default encoding

        /// <summary>
        /// A serializer made with a root attribute is not cached by the framework, and each one
        /// loads an assembly of its own: one is kept for each type and root name.
        /// </summary>
        private static readonly ConcurrentDictionary<Tuple<Type, string>, XmlSerializer> RootSerializers = new ConcurrentDictionary<Tuple<Type, string>, XmlSerializer>();

        /// <summary>Serializes the object to an xml given a specific type, using the default encoding.</summary>
        /// <typeparam name="T">    Generic type parameter.</typeparam>        
        /// <returns>The serialized object as an xml.</returns>
        public static string Serialize<T>(T obj)
        {
            // The writer gets a null encoding and so writes UTF-8 with no encoding attribute;
            // decoding with DefaultEncoding matches only while that field holds a UTF-8 encoding.
            using (MemoryStream memoryStream = Serialize(obj, null, null))
            {
                return DefaultEncoding.GetString(memoryStream.ToArray());
            }
        }

        /// <summary>Serializes the object to an xml given a specific type, using the default encoding.</summary>
        /// <typeparam name="T">    Generic type parameter.</typeparam>        
        /// <param name="ns"> XMlSerializerNamespaces.</param>
        /// <returns>The serialized object as an xml.</returns>
        public static string Serialize<T>(T obj, XmlSerializerNamespaces ns)
        {
            using (MemoryStream memoryStream = Serialize(obj, null, ns))
            {
                return DefaultEncoding.GetString(memoryStream.ToArray());
            }
        }        

        /// <summary>Serializes the object to an xml given a specific type.</summary>
        /// <typeparam name="T">    Generic type parameter.</typeparam>  
        /// <param name="obj">The object to serialize</param>        
        /// <param name="enc">The encoding to use</param>        
        /// <returns>The serialized object as an xml.</returns>        
        public static string Serialize<T>(T obj, Encoding enc)
        {
            // The same enc writes and decodes the bytes. An encoding with a preamble, such as
            // Encoding.UTF8, puts its byte order mark into the bytes, and GetString keeps it as a
            // leading character.
            using (MemoryStream memoryStream = Serialize(obj, enc, null))
            {
                return enc.GetString(memoryStream.ToArray());
            }
        }

        /// <summary>Serializes the object to an xml given a specific type.</summary>
        /// <typeparam name="T">    Generic type parameter.</typeparam>  
        /// <param name="obj">The object to serialize</param>        
        /// <param name="enc">The encoding to use</param>        
        /// <param name="ns"> XMlSerializerNamespaces.</param>
        /// <returns>The serialized object as an xml.</returns>        
        public static MemoryStream Serialize<T>(T obj, Encoding enc, XmlSerializerNamespaces ns)
        {
            if (obj == null)
            {
                throw new ArgumentNullException("obj");
            }           
           
            var memoryStream = new MemoryStream();
            using (XmlWriter xmlWriter = new XmlTextWriter(memoryStream, enc))
            {
                // Serialization uses the static type T, so members only on a derived runtime type
                // are not known to the serializer.
                var serializer = new XmlSerializer(typeof(T));
                // Without ns, XmlSerializer adds its default xsi and xsd namespace declarations to
                // the root element.
                if (ns==null)
                {
                    serializer.Serialize(xmlWriter, obj);
                }
                else
                {
                    serializer.Serialize(xmlWriter, obj, ns);
                }
                
            }

            // Disposing the writer flushes it and also closes this stream. ToArray still works on
            // a closed MemoryStream, but reading or seeking it throws, and the caller owns the
            // returned instance.
            return memoryStream;
        }

        /// <summary>   Serialize to file.</summary>
        /// <param name="obj">    The object.</param>
        /// <param name="filePath">  
        /// The file path.
        /// </param>
        /// <param name="fileMode">  
        /// The file mode.
        /// </param>
        /// <typeparam name="T">Generic type parameter.</typeparam>
        public static void SerializeToFile<T>(T obj, string filePath, FileMode fileMode)
        {
            if (obj == null)
            {
                throw new ArgumentNullException("obj");
            }

            if (string.IsNullOrEmpty(filePath))
            {
                throw new ArgumentNullException("filePath");
            }

            // fileMode decides whether the file must exist or is created, truncated or appended.
            // With OpenOrCreate over a longer existing file, the old tail stays after the new XML.
            using (var stream = new FileStream(filePath, fileMode))
            {
                var serializer=new XmlSerializer(typeof(T));
                serializer.Serialize(stream, obj);
            }            
        }

        /// <summary>Deserializes an xml to an object of a specific type.</summary>
        /// <typeparam name="T">    Generic type parameter.</typeparam>
        /// <param name="xml">  The xml.</param>
        /// <returns>The deserialized object.</returns>
        public static T Deserialize<T>(string xml)
        {
            return Deserialize<T>(xml, DefaultEncoding);
        }

        /// <summary>Deserializes an xml to an object of a specific type.</summary>
        /// <typeparam name="T">    Generic type parameter.</typeparam>
        /// <param name="xml">  The xml.</param>
        /// <param name="enc">  The enc.</param>
        /// <returns>The deserialized object.</returns>
        public static T Deserialize<T>(string xml, Encoding enc)
        {
            if (string.IsNullOrEmpty(xml))
            {
                throw new ArgumentNullException("xml");
            }

            if (enc == null)
            {
                throw new ArgumentNullException("enc");
            }
            
            // The reader takes the encoding from the bytes and the XML declaration, not from enc,
            // so enc must agree with any encoding the declaration names.
            using (MemoryStream memoryStream = new MemoryStream(enc.GetBytes(xml)))
            {
                var serializer = new XmlSerializer(typeof(T));

                return (T)serializer.Deserialize(memoryStream);
            }
        }

        /// <summary>   Deserializes an xml to an object of a specific type.</summary>
        /// <param name="filePath"> The file path.</param>        
        /// <typeparam name="T">    Generic type parameter.</typeparam>
        /// <returns>   The deserialized object.</returns>
        public static T DeserializeFromFile<T>(string filePath)
        {
            if (string.IsNullOrEmpty(filePath))
            {
                throw new ArgumentNullException("filePath");
            }   

            object result=null;

            // FileMode.Open requires the file to exist; a missing file throws
            // FileNotFoundException. The file is only read, also while others have it open.
            using (var stream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                var serializer = new XmlSerializer(typeof(T));
                result = serializer.Deserialize(stream);                
            }

            // A root element that does not match T makes Deserialize throw
            // InvalidOperationException before this cast.
            return (T)result;
        }

        /// <summary>   Gets the document to a a xml element object.</summary>        
        /// <param name="objToSerialize">   The object to serialize.</param>
        /// <param name="xmlRootAttribute"> The xml root attribute.</param>
        /// <returns>   The xml document.</returns>
        public static XmlDocument GetXmlDocument(object objToSerialize,string xmlRootAttribute)
        {    
            var doc = new XmlDocument();
            // The navigator writer adds nodes straight into doc, and they are only committed when
            // it is closed, so doc is complete only after the using block.
            using (var writer = doc.CreateNavigator().AppendChild())
            {
                // Unlike the other methods, this uses the runtime type of the object, with its
                // root element renamed to xmlRootAttribute.
                var serializer = RootSerializers.GetOrAdd(Tuple.Create(objToSerialize.GetType(), xmlRootAttribute), key => new XmlSerializer(key.Item1, new XmlRootAttribute(key.Item2)));
                serializer.Serialize(writer, objToSerialize);
            }

            return doc;
        }
    }
}
