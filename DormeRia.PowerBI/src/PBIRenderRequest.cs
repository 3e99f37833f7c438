using System;
using System.Collections.Generic;
using System.Drawing;
using Newtonsoft.Json.Linq;
using DormeRia.PowerBI.Settings;
using DormeRia.PowerBI.Models;

namespace DormeRia.PowerBI
{
    /// <summary>
    /// Represents a request to render the specified PBIReport & PBIDashboard items to html files
    /// </summary>
    public class PBIRenderRequest : IDisposable
    {
        /// <summary>
        /// Function is called periodically based on the 'PollForNewResult' settings, if returns true the current render operation is aborted immediately
        /// </summary>
        public Func<bool> CheckCancel;
        /// <summary>
        /// Function is called periodically, if it returns true the item is iregarded as done and we continue to next
        /// </summary>
        public Func<bool> ManualCaptureAndContinue;
        /// <summary>
        /// Parameterless hook with no default; left null unless the caller assigns it.
        /// </summary>
        public Action ApplicationDoEvents;
        /// <summary>
        /// Called multiple times to notify progress of the render operation
        /// </summary>
        public Action<PBIRenderProgressEventArgs> OnProgress;

        /// <summary>
        /// This is called for every item right before it is rendered, it's the right place to set additional settings on the item or rendering engine for example
        /// </summary>
        public Action<IPbiRenderableElement, string, string> OnBeforeItemRender;

        /// <summary>
        /// This is called for every item to report the rendering status, -1 for error, 0 for waiting, 1 for loading, for 2 for complete
        /// </summary>
        public Action<IPbiRenderableElement, int, object> OnUpdateStatus;

        /// <summary>
        /// This is called for evert item right after it is rendered, after the html file has been collected. You can use this to take additional manipulations to the file (for example captcha on the surface using image analisis)
        /// </summary>
        public Action<PBIRenderItem> OnAfterItemRender;

        /// <summary>
        /// This is called when the render ends, the result is passed as parameter and can also be accessed from the function that invokes RenderAsync
        /// </summary>
        public Action<PBIRenderResponse> OnRenderComplete;
        /// <summary>
        /// This is called once the surface gets a paint event after the report gets the update complete event
        /// 
        /// The object received is either a Bitmap (System.Drawing) or a MemoryStream (WindowsForm engine only)
        /// </summary>
        public Action<object, IPbiRenderableElement> OnSurfacePaint;

        /// <summary>
        /// Add a chance to change the render dimensions from code based on the specified item
        /// </summary>
        public Func<IPbiRenderableElement, Size> OverrideItemRenderDimensions;
        /// <summary>
        /// Each render operation is automatically assigned a different Guid to identify it
        /// </summary>
        public Guid Id
        {
            // The setter is public, so a caller can overwrite the identifier. The constructor
            // assigns nothing, so Id stays Guid.Empty unless it is set.
            get;
            set;
        }

        /// <summary>
        /// Specifies the collection of items to Render (reports and/or dashboards)
        /// </summary>
        public List<IPbiRenderableElement> Items
        {
            // No initializer, so this is null until the caller supplies a list.
            get;
            set;
        }

        /// <summary>
        /// Specifies the access token to use for authentication
        /// </summary>
        public string AccessToken
        {
            // Kept as a plain string for the lifetime of the request; Dispose does not clear it.
            get;
            set;
        }

        /// <summary>
        /// Specifies if rendeblack html for reports and dashboards should include a link to open the reports/dashboards in an external browser window
        /// </summary>
        public bool IncludeLinksToPowerBI
        {
            get;
            set;
        }

        /// <summary>
        /// Specifies dimensions and other parameters for the rendering operation
        /// </summary>
        public PBIRenderSettings RenderSettings
        {
            // Null until assigned; the constructor creates no default settings object.
            get;
            set;
        }
        /// <summary>
        /// Callers set the manual-capture choice here.
        /// PbiVisualRendererRequest.ManualCaptureEnabled has an internal setter, so it cannot be
        /// set from outside the assembly.
        /// </summary>
        public bool ManualCaptureEnabled
        {
            get;
            set;
        }
        public bool EnableDeveloperMode
        {
            get;
            set;
        }
        /// <summary>
        /// Defaults to 0 and is not range-checked here.
        /// </summary>
        public int BatchSize
        {
            get;
            set;
        }

        /// <summary>
        /// Assigns nothing. Every delegate is null, Items and RenderSettings are null, and the
        /// flags are false until the caller fills them.
        /// </summary>
        public PBIRenderRequest()
        {
        }

        /// <summary>
        /// Holds no resources and does nothing, so calling it more than once has no effect.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
