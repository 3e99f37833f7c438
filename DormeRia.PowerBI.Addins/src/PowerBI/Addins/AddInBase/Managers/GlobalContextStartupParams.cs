using System.Linq;

namespace DormeRia.PowerBI.Addins.AddInBase.Managers
{
    /// <summary>
    /// The class used to startup the GlobalContext object, to some Intialize some properties used by all project levels
    /// </summary>
    public class GlobalContextStartupParams
    {
        /// <summary>
        /// Gets or sets the office application.
        /// </summary>
        /// <value>
        /// The office application.
        /// </value>
        public object OfficeApplication { get; set; }

        /// <summary>
        /// Gets or sets the name of the add-in title.
        /// </summary>
        /// <value>
        /// The name of the add-in title.
        /// </value>
        public string AddInTitle { get; set; }

        /// <summary>
        /// Gets or sets the office application target.
        /// </summary>
        /// <value>
        /// The office application target.
        /// </value>
        public OfficeApplications OfficeApplicationTarget { get; set; }


        /// <summary>
        /// Gets or sets the instrumentation key for application insights.
        /// </summary>
        /// <value>
        /// The instrumentation key for application insights.
        /// </value>
        public string InstrumentationKey { get; set; }

        
        /// <summary>
        /// Gets or sets the name of the application log used also on logs from Serilog
        /// </summary>
        /// <value>
        /// The name of the application log.
        /// </value>
        public object ApplicationLogName { get; set; }



        /// <summary>
        /// Gets or sets the name of the application update on ClickOnce
        /// </summary>
        /// <value>
        /// The name of the application update file.
        /// </value>
        public string ApplicationUpdateFileName { get; set; }

        /// <summary>
        /// Gets or sets the application version, using as a shared property on the whole Add-ins project.
        /// </summary>
        /// <value>
        /// The application assembly version.
        /// </value>
        public string ApplicationAssemblyVersion { get; set; }
    }
}
