// Stand-in for SoftActivate.Licensing's KeyValidator: no key is ever valid, so the licence check stays in force.
using System;
using System.Collections.Generic;

namespace SoftActivate.Licensing
{
    public class KeyValidator
    {
        private readonly Dictionary<string, string> validationData = new Dictionary<string, string>();

        public KeyValidator(KeyTemplate template, string key)
        {
            Template = template;
            Key = key;
        }

        public KeyTemplate Template { get; }
        public string Key { get; }

        /// <summary>
        /// The stub stores validation data but never reads it; the library uses it when checking a
        /// key.
        /// </summary>
        public void SetValidationData(string name, string value) => validationData[name] = value;

        public bool IsKeyValid() => false;

        public int QueryIntKeyData(string name) => throw new InvalidOperationException("The key is not valid: no data can be read from it.");

        public DateTime QueryDateKeyData(string name) => throw new InvalidOperationException("The key is not valid: no data can be read from it.");
    }
}
