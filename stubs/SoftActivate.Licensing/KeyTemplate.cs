// Stand-in for SoftActivate.Licensing's KeyTemplate (the key layout LicenseTools describes): it keeps what it is given.
using System.Collections.Generic;

namespace SoftActivate.Licensing
{
    public enum LicenseKeyEncoding
    {
        Base32
    }

    public enum LicenseKeyFieldType
    {
        Integer,
        Date,
        ShortString
    }

    public class KeyTemplate
    {
        public int NumberOfGroups { get; set; }
        public int CharactersPerGroup { get; set; }
        public LicenseKeyEncoding Encoding { get; set; }
        public string GroupSeparator { get; set; }
        public int DataSize { get; set; }
        public int SignatureSize { get; set; }
        public int ValidationDataSize { get; set; }
        public string PublicKey { get; private set; }
        public string PrivateKey { get; private set; }
        public Dictionary<string, LicenseKeyFieldType> DataFields { get; } = new Dictionary<string, LicenseKeyFieldType>();
        public Dictionary<string, LicenseKeyFieldType> ValidationFields { get; } = new Dictionary<string, LicenseKeyFieldType>();

        public void SetPublicKey(string key) => PublicKey = key;

        public void SetPrivateKey(string key) => PrivateKey = key;

        /// <summary>
        /// The stub ignores size and offset and keeps only the field's name and type, whereas the
        /// library uses them to place the field in the key's data.
        /// </summary>
        public void AddDataField(string name, LicenseKeyFieldType type, int size, int offset) => DataFields[name] = type;

        public void AddValidationField(string name, LicenseKeyFieldType type, int size, int offset) => ValidationFields[name] = type;
    }
}
