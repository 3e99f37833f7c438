// Stand-in for VSTO's Microsoft.Office.Tools.AddInBase: the base of an add-in's start class. The host program hands
// the add-in its application object, takes the ribbon it creates, and raises Startup and Shutdown.
using System;
using System.Runtime.CompilerServices;
using Microsoft.Office.Core;

// The Office host program shows the pictures that the documents keep.
[assembly: InternalsVisibleTo("OfficeHost")]

namespace Microsoft.Office.Tools
{
    public class AddInBase
    {
        public event EventHandler Startup;

        public event EventHandler Shutdown;

        /// <summary>
        /// The host's application object (the PowerPoint, Word or Outlook Application), set before Startup.
        /// </summary>
        public object Application { get; private set; }

        /// <summary>
        /// Overridden by an add-in that has a ribbon.
        /// </summary>
        protected virtual IRibbonExtensibility CreateRibbonExtensibilityObject()
        {
            return null;
        }

        /// <summary>
        /// Called by the host when it loads the add-in: the ribbon is created first, then Startup is raised.
        /// </summary>
        public IRibbonExtensibility Start(object application)
        {
            Application = application;

            var ribbon = CreateRibbonExtensibilityObject();

            Startup?.Invoke(this, EventArgs.Empty);

            return ribbon;
        }

        /// <summary>
        /// Called by the host when it closes.
        /// </summary>
        public void Stop()
        {
            Shutdown?.Invoke(this, EventArgs.Empty);
        }
    }
}
