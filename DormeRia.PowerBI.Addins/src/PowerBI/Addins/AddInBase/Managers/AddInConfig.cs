using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using DormeRia.Framework.Common.Extensions;
using DormeRia.Framework.Common.Utils;
using DormeRia.PowerBI.Addins.AddInBase.Exceptions;

namespace DormeRia.PowerBI.Addins.AddInBase.Managers
{
    /// <summary>
    /// Wraps the per-environment XML configuration that is embedded in the assembly.
    /// </summary>
    class AddInConfig
    {
        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AddInConfig"/> class.
        /// </summary>
        public AddInConfig(string xml)
        {
            // Malformed XML throws here, so a bad resource fails on the first CurrentConfig
            // access.
            Xml = XElement.Parse(xml);
        }

        #endregion

        #region Public Properties


        /// <summary>
        /// Gets the xml.
        /// </summary>
        /// <value>The xml.</value>
        public XElement Xml { get; }

        /// <summary>
        /// Gets the pep service URL.
        /// </summary>
        /// <value>The pep service URL.</value>
        public string PepServiceUrl => Xml.GetElementValue("PEPServiceUrl");


        #endregion

        #region Methods


        /// <summary>
        /// Gets the datasource xml element based on his Id.
        /// </summary>
        /// <param name="id">The id of the DataSource</param>
        /// <returns></returns>
        /// <exception cref="ArgumentNullException"></exception>
        public XElement GetDataSource(string id)
        {
            if (string.IsNullOrEmpty(id))
            {
                throw new ArgumentNullException(nameof(id));
            }

            // The id is matched ignoring case, and only the first DataSource with that id is used.
            // A DataSource with no id attribute may fail here, depending on what GetAttributeValue
            // returns.
            XElement dataSource = Xml.GetElement("DataSources").Descendants("DataSource").FirstOrDefault(d => d.GetAttributeValue("id").Equals(id, StringComparison.OrdinalIgnoreCase));


            if (dataSource == null)
            {
                // An unknown id throws instead of returning null.
                throw new AddInException("Invalid datasource: '{0}'", id);
            }

            return dataSource;
        }

        /// <summary>
        /// Loads this instance.
        /// </summary>
        /// <returns></returns>
        public static AddInConfig Load()
        {
            string xml = GetConfigXml();

            Assert.IsTrue(!string.IsNullOrEmpty(xml), "RulesXML cannot be null");

            return new AddInConfig(xml);

        }

        /// <summary>
        /// Gets the config XML.
        /// </summary>
        /// <returns></returns>
        public static string GetConfigXml()
        {
            return GetConfigXml(AddInManager.Environment.ToString());
        }

        /// <summary>
        /// Gets the configuration XML.
        /// </summary>
        /// <param name="environment">The environment.</param>
        /// <returns></returns>
        /// <exception cref="ArgumentNullException">environment</exception>
        public static string GetConfigXml(string environment)
        {
            if (string.IsNullOrEmpty(environment))
            {
                throw new ArgumentNullException(nameof(environment));
            }

            var resources = GetConfigXmlResources();

            // First throws InvalidOperationException if no embedded resource matches the
            // environment. The match ignores case.
            var resourcesNamePath = (string)((dynamic)resources.First(s => ((string)((dynamic)s).EnvironmentName).EqualsCi(environment))).ResourceName;

            return Assembly.GetExecutingAssembly().GetResourceAsString(resourcesNamePath);

        }


        /// <summary>
        /// Gets the config XML resources.
        /// </summary>
        /// <returns></returns>
        public static List<object> GetConfigXmlResources()
        {
            // The environment name is the second-to-last dot segment of the resource name. For
            // example, "X.Config.Dev.addInConfig" gives "Dev". If two resources share that
            // segment, the first one listed wins.
            return Assembly.GetExecutingAssembly()
                .GetManifestResourceNames()
                .Where(s => s.EndsWith(".addInConfig", StringComparison.OrdinalIgnoreCase))
                .Select(s =>
                {

                    var path = s.Split('.');
                    return new
                    {
                        EnvironmentName = path[path.Length - 2],
                        ResourceName = s
                    };
                }).ToList<object>();
        }

        #endregion
    }
}
