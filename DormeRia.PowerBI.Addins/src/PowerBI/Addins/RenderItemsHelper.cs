using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Dormeria.PowerBI.CefGlue;
using DormeRia.PowerBI.Addins.AddInBase.Managers;
using DormeRia.PowerBI.Addins.AddInBase.UI.Forms;
using DormeRia.PowerBI.Addins.Helpers;
using DormeRia.PowerBI.Models;
using DormeRia.PowerBI.Settings;
using Serilog;

namespace DormeRia.PowerBI.Addins
{
    /// <summary>
    /// The add-in's way into the render engine, and the rewriting of the ids an inserted element
    /// points at.
    /// </summary>
    public static class RenderItemsHelper
    {
        /// <summary>
        /// Renders the items from the background worker of the current progress window, which lists
        /// each item, shows its live picture and takes the user's snapshot in an interactive
        /// session. The response goes to onRendered, also after a cancel; false means cancelled.
        /// </summary>
        public static bool RenderItemsIntoDocument(List<IPbiRenderableElement> items, BackgroundWorker worker, bool interactiveSession, bool addHyperlinks, int defaultDelayRender, Dictionary<string, PBIFilterSettingsModel> filterSettings, bool addWatermark, Action<PBIRenderResponse> onRendered)
        {
            var preferences = GlobalContext.Preferences;
            // An interactive session waits for the user on each item, so one browser takes them in
            // order; otherwise the items are shared among the engine's parallel browsers.
            var browsers = Math.Max(1, Environment.ProcessorCount / 2);

            using (var request = new PBIRenderRequest
            {
                Items = items,
                AccessToken = GlobalContext.AuthenticationResult?.AccessToken,
                IncludeLinksToPowerBI = addHyperlinks,
                ManualCaptureEnabled = interactiveSession,
                EnableDeveloperMode = preferences.EnableDeveloperMode,
                BatchSize = Math.Max(1, interactiveSession ? items.Count : (items.Count + browsers - 1) / browsers),
                RenderSettings = new PBIRenderSettings
                {
                    CanvasDefaultSize = new Size(preferences.DefaultRenderWidth, preferences.DefaultRenderHeight),
                    MaxTimeout = preferences.DefaultRenderTimeout,
                    DefaultDelayBeforeRender = defaultDelayRender,
                    Locale = preferences.DefaultCulture,
                    MapsRenderDelay = preferences.PBIRenderSettings.MapsRenderDelay,
                    TimestampSettings = preferences.PBIRenderSettings.TimestampSettings,
                    MarginSettings = preferences.PBIRenderSettings.MarginSettings,
                    AutoCropSettings = preferences.PBIRenderSettings.AutoCropSettings
                },
                CheckCancel = () => worker.CancellationPending,
                ManualCaptureAndContinue = () => AsyncWorkForm.Current?.CaptureAndContinue() ?? false,
                OnSurfacePaint = (browser, element) => AsyncWorkForm.Current?.OnSurfacePaint(browser, element),
                OnBeforeItemRender = (element, title, status) => AsyncWorkForm.Current?.AddTask(element, title, status),
                OnUpdateStatus = UpdateStatus,
                OnAfterItemRender = item => AsyncWorkForm.Current?.UpdateTaskStatus(item.PbiElement, item.Status.ToString()),
                OnProgress = e => worker.ReportProgress(AsyncWorkForm.CalcStepProgressIncrement(e.TotalSteps, e.CurrentStep), e.Message),
                OnRenderComplete = onRendered
            })
            {
                return !PBIRenderEngine.RenderItems(request, filterSettings, addWatermark).Canceled;
            }
        }

        /// <summary>
        /// Renders inserted items again in a progress window, each at the size of its picture where the manager measured
        /// it, with the document's filter settings; refresh then replaces the pictures of those that got one, and their
        /// temporary pictures are deleted. A render that gave only an error picture leaves its element Failed, one that
        /// gave none Unavailable.
        /// </summary>
        public static void RefreshSmartPasteItems(SmartPasteItemCollection items, Action<SmartPasteItemCollection> refresh)
        {
            if (items.Count == 0)
                return;

            // The engine renders an element at the size it was last rendered at.
            foreach (var item in items.Where(i => i.ShapeWidth > 0 && i.ShapeHeight > 0))
                item.PbiElement.LastRenderedSize = new Size(item.ShapeWidth, item.ShapeHeight);

            var filterSettings = new Dictionary<string, PBIFilterSettingsModel>();
            ReadWriteDataToFileProperties.ReadDocumentProperty(filterSettings);

            AsyncWorkForm.StartAsyncWorkWithErrorHandling((worker, args) => RenderItemsIntoDocument(items.Select(i => i.PbiElement).ToList(), worker, false, true, GlobalContext.Preferences.DefaultWaitRender, filterSettings, License.LicenseManager.AddWatermark, response =>
            {
                foreach (var item in items)
                {
                    var rendered = response.Items.FirstOrDefault(r => r.PbiElement == item.PbiElement);
                    item.TemporaryImageFilePath = rendered?.TemporaryImageFilePath;
                    item.PbiElement.LastRenderStatus = rendered == null ? PBIRenderItemResultStatus.Unavailable
                        : rendered.Status == PBIRenderItemResultStatus.Successfully || rendered.Status == PBIRenderItemResultStatus.SuccessfullyPartially ? rendered.Status : PBIRenderItemResultStatus.Failed;
                }
            }), new AsyncWorkFormStartupParams { Title = "Refreshing visuals. Please wait...", ProgressBarStyle = ProgressBarStyle.Continuous });

            var renderedItems = new SmartPasteItemCollection();
            renderedItems.AddRange(items.Where(i => i.TemporaryImageFilePath != null));
            refresh(renderedItems);

            foreach (var item in renderedItems)
                File.Delete(item.TemporaryImageFilePath);
        }

        /// <summary>
        /// Code 1000: the item waits for the user's snapshot; 2000: the item's render statistics.
        /// </summary>
        private static void UpdateStatus(IPbiRenderableElement element, int code, object data)
        {
            if (data is string status)
                AsyncWorkForm.Current?.UpdateTaskStatus(element, status);

            if (code == 1000)
                AsyncWorkForm.Current?.ActivateManualCapture(element);
            else if (code == 2000)
                Log.Debug("Render statistics of {0}: {1}", element, data);
        }

        /// <summary>
        /// Points the element at other ids: each old workspace, dashboard or report id that differs
        /// from its new one is replaced in the element's Id, EmbedUrl and WebUrl, and the report page
        /// named by the old section takes the new one.
        /// </summary>
        public static void ReplaceReportProperties(IPbiRenderableElement element, string oldWorkspaceId, string newWorkspaceId, string oldDashboardId, string newDashboardId, string oldReportId, string newReportId, string oldReportSection, string newReportSection)
        {
            foreach (var (oldId, newId) in new[] { (oldWorkspaceId, newWorkspaceId), (oldDashboardId, newDashboardId), (oldReportId, newReportId) })
            {
                if (string.IsNullOrEmpty(oldId) || string.IsNullOrEmpty(newId) || oldId == newId)
                    continue;

                element.Id = ReplaceId(element.Id, oldId, newId);
                element.EmbedUrl = ReplaceId(element.EmbedUrl, oldId, newId);
                element.WebUrl = ReplaceId(element.WebUrl, oldId, newId);
            }

            var page = (element as PbiReport)?.Page ?? (element as PbiReportVisual)?.Page;
            if (page != null && !string.IsNullOrEmpty(newReportSection) && page.Name == oldReportSection)
                page.Name = newReportSection;
        }

        /// <summary>
        /// Replaces the id only where it stands whole, between the separators of a URL.
        /// </summary>
        private static string ReplaceId(string text, string oldId, string newId)
        {
            return text == null ? null : Regex.Replace(text, $@"(?<![\w-]){Regex.Escape(oldId)}(?![\w-])", m => newId, RegexOptions.IgnoreCase);
        }
    }
}
