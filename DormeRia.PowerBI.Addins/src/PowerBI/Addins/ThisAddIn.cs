using System;
using DormeRia.PowerBI.Addins.AddInBase.Extensions;
using DormeRia.PowerBI.Addins.AddInBase.Managers;
using DormeRia.PowerBI.Addins.Helpers;
using DormeRia.PowerBI.Addins.License;
using Microsoft.Office.Core;
using Serilog;

namespace DormeRia.PowerBI.Addins
{
    /// <summary>
    /// The add-in's start class: the Office host creates it, hands it the application and raises Startup and
    /// Shutdown; the host's ribbon is the one created here.
    /// </summary>
    public class ThisAddIn : Microsoft.Office.Tools.AddInBase
    {
        public ThisAddIn()
        {
            Startup += ThisAddIn_Startup;
            Shutdown += ThisAddIn_Shutdown;
        }

        private void ThisAddIn_Startup(object sender, EventArgs e)
        {
            var target = Application is Microsoft.Office.Interop.PowerPoint.Application ? OfficeApplications.Powerpoint
                : Application is Microsoft.Office.Interop.Word.Application ? OfficeApplications.Word : OfficeApplications.Outlook;

            AddInManager.AddIn = this;

            GlobalContext.StartupContext(new GlobalContextStartupParams
            {
                OfficeApplication = Application,
                AddInTitle = "PowerBI Tiles Pro Desktop",
                OfficeApplicationTarget = target,
                ApplicationAssemblyVersion = ClickOnceManager.AssemblyVersion,
                ApplicationLogName = "PowerBITiles" + target
            });

            // StartupContext leaves these unset: the licence requests and the watermark read them.
            GlobalContext.OfficeVersion = AddInManager.GetOfficeVersion();
            LicenseManager.TargetOfficeApplication = GlobalContext.TargetApplication;

            Security.LoadTokenCache();
        }

        private void ThisAddIn_Shutdown(object sender, EventArgs e)
        {
            BackgroundWorkerManager.FinalizePendingWorkers();
            Security.SaveTokenCache();
            GlobalContext.ShutdownContext();
            Log.CloseAndFlush();
        }

        protected override IRibbonExtensibility CreateRibbonExtensibilityObject()
        {
            return new Ribbon();
        }
    }
}
