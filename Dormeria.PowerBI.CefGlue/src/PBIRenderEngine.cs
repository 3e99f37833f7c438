/*
 * Renders a list of Power BI elements (dashboards, tiles, reports, report visuals and
 * report-server reports) to image files using off-screen browsers built on CefGlue. RenderItems
 * splits the items into batches and runs the batches in parallel, each on its own browser created
 * by RenderBatch, whose load and console handlers set flags on a session context. NavigateToItems
 * walks one batch item by item, builds the embedding HTML with filters, bookmark and slicers, and
 * retries items that fail. RenderVisual loads the page, and RenderVisualInternal polls the context
 * until the page is idle, then captures the surface or draws a placeholder. The capture callback
 * crops, borders, timestamps and optionally watermarks the image, then records it in a map shared
 * by all batches, which becomes the response.
 */
using CefGlue.Offscreen;
using DormeRia.PowerBI;
using DormeRia.PowerBI.Helpers;
using DormeRia.PowerBI.ImageProcessing;
using DormeRia.PowerBI.Models;
using static DormeRia.PowerBI.Models.PbiReport;
using DormeRia.PowerBI.Settings;
using Newtonsoft.Json.Linq;
using Serilog;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xilium.CefGlue;
using static CefGlue.Offscreen.BitmapSurface;


namespace Dormeria.PowerBI.CefGlue
{
    public static class PBIRenderEngine
    {
		/// <summary>
		/// Text stamped onto each image by AddTimestampAndWatermark when the caller passes
		/// addwatermark as true.
		/// </summary>
		public static string UnlicensedMessage = "PowerBI Tiles Unlicensed Version";
		public static string UnlicensedMessageDetails = "Upgrade now at product-upgrade.example";
		/// <summary>
		/// Number of retries after the first attempt, so an item is tried at most four times.
		/// </summary>
		private const int MaxRetries = 3;
		/// <summary>
		/// 20000 ms. Each retry waits this interval four times, plus two random pauses.
		/// </summary>
		private static readonly int IntervalBetweenRetryMs = (int)TimeSpan.FromSeconds(20).TotalMilliseconds;

		/// <summary>
		/// Renders every item in request.Items and returns the successful and placeholder images.
		/// Items whose attempts all ended without an image are left out of response.Items.
		/// </summary>
		public static PBIRenderResponse RenderItems(PBIRenderRequest request, Dictionary<string, PBIFilterSettingsModel> globalFilterSettings, bool addwatermark)
		{
			// Progress counter shared by all parallel batches. It advances by 2 per finished item,
			// so it ends at totalSteps.
			int step = 0;
			int totalSteps = request.Items.Count * 2;
			var batches = CreateJobBatches(request.Items, request.BatchSize);
			var renderItemsMap = new Dictionary<IPbiRenderableElement, PBIRenderItem>();
			// Every item is keyed up front, so the batches later only replace values. An item
			// listed twice makes Add throw before any rendering starts.
			foreach (var k in request.Items)
			{
				k.LastRenderStatusMessage = string.Empty;
				renderItemsMap.Add(k, null);
			}

			var response = new PBIRenderResponse
			{
				TotalSteps = totalSteps
			};

			// Half the logical processors, but at least 1. For example, 8 processors allow 4
			// batches, and so 4 browsers, at once. A single processor gives 0 from the division,
			// which becomes 1.
			var cpu = (Environment.ProcessorCount / 2);
			var opts = new ParallelOptions
			{
				MaxDegreeOfParallelism = cpu > 0 ? cpu : 1
			};

			//This loop is responsible to achieve multi-threading Chrome Rendering
			Parallel.ForEach(batches, opts, batchItemList =>
	        {
		        // step is a captured local passed by ref, so every batch advances the same
		        // counter.
		        RenderBatch(request, response, renderItemsMap, batchItemList, ref step, totalSteps, globalFilterSettings, addwatermark);
	        });

			//Filter nulls from map
			response.Items = renderItemsMap.Values.Where(k=>k != null).ToList();
			// Raised once, after every batch has finished.
			request.OnRenderComplete?.Invoke(response);
			return response;
		}

	    /// <summary>
	    /// Creates one off-screen browser for a batch, wires its events to a fresh session context,
	    /// renders all batch items through NavigateToItems, then unhooks the handlers and disposes
	    /// the browser.
	    /// </summary>
	    private static void RenderBatch(PBIRenderRequest request, PBIRenderResponse response, Dictionary<IPbiRenderableElement, PBIRenderItem> renderItemsMap, List<IPbiRenderableElement> batchItemList, ref int step, int totalSteps, Dictionary<string, PBIFilterSettingsModel> globalFilterSettings, bool addwatermark)
	    {
		    List<BatchItem> batchItems = batchItemList.Select(k => new BatchItem { Element = k }).ToList<BatchItem>();

		    // After NavigateToItems returns, every item is marked processed, so the body runs
		    // once. If an exception escapes, the finally block disposes the browser and the
		    // exception leaves the loop.
		    while (batchItems.Any(k => !k.Processed))
		    {
				var b = new CefWebBrowserOffscreen(request.RenderSettings.CanvasDefaultSize);
			    try
			    {
				    // Captured by the handlers below. NavigateToItems sets it by ref to the item
				    // being rendered, so the handlers can tell report-server items apart.
				    IPbiRenderableElement currentPbiElement = null;
				    var rManager = new BrowserResourcesManager();
				    rManager.InitResourceTracking(b);

				    var ctx = new PBIBrowserSessionContext
				    {
					    Response = response,
					    ResourceManager = rManager,
					    CheckCancel = request.CheckCancel,
					    ManualCaptureAndContinue = request.ManualCaptureAndContinue,
					    SessionStatistics = new PBIRenderSessionStatistics(),
					    DoEvents = request.ApplicationDoEvents,
					    RenderRequest = request,
					    Browser = b
				    };

					SurfacePaintDelegate onSurfacePaint = (data, width, height) =>
					{
						// Only hooked up when the request supplies OnSurfacePaint. It passes the
						// browser and the current item instead of the raw pixel data.
						request.OnSurfacePaint?.Invoke(b, currentPbiElement);
					};

					EventHandler<LoadStartEventArgs> loadStart = (_, evt) =>
					{
						var url = evt.Frame.Url;
						// Navigation counts as started for about:blank or the Power BI host. For
						// report-server items it counts as started for any http or https address.
						// Other URLs, such as data URIs, leave the flag as it was.
						if (url.StartsWith("about:blank", StringComparison.Ordinal) || url.StartsWith("https://app.powerbi.com", StringComparison.Ordinal))
						{
							ctx.NavigationStarted = true;
						}
						else if (currentPbiElement?.ElementType == PbiElementType.ReportServer)
						{
							if (url.StartsWith("https://", StringComparison.Ordinal) || url.StartsWith("http://", StringComparison.Ordinal))
							{
								ctx.NavigationStarted = true;
							}
						}

						// Statistics are reset on every frame load start, not only on recognised
						// ones.
						ctx.SessionStatistics.Reset();
						ctx.SessionStatistics.LoadStarted = DateTime.Now;
					};
					EventHandler<LoadEndEventArgs> loadEnd = (_, evt) =>
					{
						// Loads that end before a recognised start are ignored.
						if (ctx.NavigationStarted)
						{
							var url = evt.Frame.Url;
							if (url.StartsWith("about:blank", StringComparison.Ordinal))
							{
								ctx.NavigationCompleted = true;
								// The wait handle is disposed once the batch's using block ends.
								// The IsClosed checks keep a late event from setting a closed
								// handle.
								if (!ctx.NavigationCompletedEvent.SafeWaitHandle.IsClosed)
									ctx.NavigationCompletedEvent?.Set();
							}
							else if (url.StartsWith("https://app.powerbi.com", StringComparison.Ordinal))
							{
								ctx.NavigationCompleted = true;
								if (!ctx.NavigationCompletedEvent.SafeWaitHandle.IsClosed)
									ctx.NavigationCompletedEvent?.Set();
							}
							else if (url.StartsWith("https://", StringComparison.Ordinal) || url.StartsWith("http://", StringComparison.Ordinal))
							{
								// Report-server pages raise no console events, so the end of
								// loading their page is taken as the page being rendered.
								if (currentPbiElement?.ElementType == PbiElementType.ReportServer)
								{
									ctx.PageRendered = true;
									ctx.NavigationCompleted = true;
									if (!ctx.NavigationCompletedEvent.SafeWaitHandle.IsClosed)
										ctx.NavigationCompletedEvent?.Set();
								}
							}

							ctx.SessionStatistics.LoadEnded = DateTime.Now;
						}
					};
					EventHandler<LoadErrorEventArgs> loadError = (sender, evt) =>
					{
						try
						{
							// A load error before a recognised start is ignored. Otherwise it ends
							// the wait without setting an error flag. The empty catch keeps
							// handler exceptions from reaching the browser's event source.
							if (!ctx.NavigationStarted)
							{
								return;
							}

							ctx.NavigationCompleted = true;
							if (!ctx.NavigationCompletedEvent.SafeWaitHandle.IsClosed)
								ctx.NavigationCompletedEvent?.Set();
						}
						catch { }
					};
					EventHandler<ConsoleMessageEventArgs> consoleMessage = (_, evt) =>
					{
						string msg = evt.Message;
						JObject msgObj = null;
						Console.WriteLine($@"{DateTime.Now} - {msg}");
						// Only messages shaped like JSON objects are treated as commands from the
						// page script. Anything else is just echoed to the console.
						if (msg.StartsWith("{", StringComparison.Ordinal))
						{
							try
							{
								msgObj = JObject.Parse(msg);
							}
							catch { }
						}
						if (msgObj == null) return;

						int line = evt.Line;
						string cmd = msgObj["event"]?.ToString() ?? "";
						switch (cmd)
						{
							case "tileLoaded":
								ctx.PageRendered = true;
								if (!ctx.NavigationCompletedEvent.SafeWaitHandle.IsClosed)
									ctx.NavigationCompletedEvent?.Set();
								break;

							// Marks the page rendered without signalling the wait event, so the
							// polling loop in RenderVisualInternal picks it up.
							case "onReportLoaded":
								//paginatedReports:
								ctx.PageRendered = true;
								break;

							case "onReportRendered":
								ctx.ReportRendered = true;
								if (!ctx.NavigationCompletedEvent.SafeWaitHandle.IsClosed)
									ctx.NavigationCompletedEvent?.Set();
								break;

							case "onReportError":
							case "onBookmarkError":
							case "onFilterError":
							case "onReportFilterError":
							case "onPageFilterError":
							case "onVisualFilterError":

								try
								{
									var jToken = msgObj["msg"];
									Log.Error($@"Render Error - {cmd}: {jToken}");
								}
								catch { }

								string errorMessage = string.Empty;
								try
								{
									// The msg field holds a JSON string in its own right. For
									// example, {"message":"A","detailedMessage":"B"} becomes
									// "Error: A, B". If either field is missing or unparsable, the
									// message stays empty, but ReportError is still set.
									var errMessages = JObject.Parse(msgObj["msg"].Value<string>());
									var message = errMessages["message"].Value<string>();
									var detail = errMessages["detailedMessage"].Value<string>();
									errorMessage = $"Error: {message}, {detail}";
								}
								catch { }

								ctx.ReportError = true;
								ctx.RenderMessage = errorMessage;
								break;

							case "setTimeout":
								break;
						}
					};

					// Handlers are attached before CreateBrowser, so the first load events are not
					// missed.
					ctx.NavigationStarted = false;
					if (request.OnSurfacePaint != null)
					{
						b.Surface.OnSurfacePaint += onSurfacePaint;
					}
					b.LoadStarted += loadStart;
					b.LoadEnd += loadEnd;
					b.LoadError += loadError;
					b.ConsoleMessage += consoleMessage;
					b.CreateBrowser();

					//Wait until is ready
					Task.Delay(500).Wait();
					int maxTryBrowseInitialization = 0;
					while (b.Browser == null)
					{
						maxTryBrowseInitialization++;
						Task.Delay(1000).Wait();
						if (maxTryBrowseInitialization > 10)
							break;
					}
					if (b.Browser == null)
						throw new ApplicationException("Browser could not be initialized");

					// One reset event serves every item of the batch. The load and console
					// handlers set it to end RenderVisualInternal's waits early.
					using (var handle = new ManualResetEvent(false))
					{
						ctx.NavigationCompletedEvent = handle;

						List<IPbiRenderableElement> itemsToProcess = batchItems.Select(k => k.Element).ToList();
						NavigateToItems(request, renderItemsMap, itemsToProcess, ref step, totalSteps, rManager, b, ref currentPbiElement, ctx, globalFilterSettings, addwatermark);
						foreach (BatchItem k in batchItems)
						{
							k.Processed = true;
						}
					}

					if (request.OnSurfacePaint != null)
					{
						b.Surface.OnSurfacePaint -= onSurfacePaint;
					}

					b.LoadStarted -= loadStart;
					b.LoadEnd -= loadEnd;
					b.LoadError -= loadError;
					b.ConsoleMessage -= consoleMessage;

					rManager.ReleaseResourceTracking(b);
				}
				finally
			    {
				    b?.Dispose();
			    }
		    }
	    }

		/// <summary>
		/// Renders each item of a batch in order on the same browser. It retries until the status
		/// is Successfully or SuccessfullyPartially, the run is canceled, or MaxRetries retries
		/// have run. currentPbiElement is written here so the browser handlers see the current
		/// item.
		/// </summary>
		private static void NavigateToItems(PBIRenderRequest request, Dictionary<IPbiRenderableElement, PBIRenderItem> renderItemsMap, List<IPbiRenderableElement> batchItems, ref int step, int totalSteps, BrowserResourcesManager rManager, CefWebBrowserOffscreen b, 
			ref IPbiRenderableElement currentPbiElement, PBIBrowserSessionContext ctx, Dictionary<string, PBIFilterSettingsModel> globalFilterSettings, bool addwatermark)
		{

			IPbiRenderableElement item;
			foreach (var pbiElement in batchItems)
			{
				item = pbiElement;

				int retryCount = 0;
				do
				{
					// Before each retry, the load is stopped and the code pauses 4 × 20 s plus two
					// random pauses of 10 to 59 s each, so between 100 and 198 seconds. DoEvents
					// is called between the pauses so the host stays responsive.
					if (retryCount > 0)
					{
						try
						{
							b?.Browser?.StopLoad();
						}
						catch (Exception exStopBrowserLoad)
						{
							Log.Error(exStopBrowserLoad, "Error stoping browser.");
						}

						ctx.DoEvents?.Invoke();
						Task.Delay(IntervalBetweenRetryMs).Wait();
						ctx.DoEvents?.Invoke();
						Task.Delay(IntervalBetweenRetryMs).Wait();
						ctx.DoEvents?.Invoke();
						Task.Delay(TimeSpan.FromSeconds(new Random().Next(10, 60))).Wait();
						ctx.DoEvents?.Invoke();

						Task.Delay(IntervalBetweenRetryMs).Wait();
						ctx.DoEvents?.Invoke();
						Task.Delay(IntervalBetweenRetryMs).Wait();
						ctx.DoEvents?.Invoke();
						Task.Delay(TimeSpan.FromSeconds(new Random().Next(10, 60))).Wait();
						ctx.DoEvents?.Invoke();
					}

					// A cancel seen at the start of an attempt leaves the retry loop. The step
					// counter still advances below.
					if (request?.CheckCancel?.Invoke() == true)
					{
						ctx.Response.Canceled = true;
						break;
					}

					b?.Browser?.StopLoad();
					currentPbiElement = pbiElement;

					var title = item.GetTitle();
					request?.OnBeforeItemRender?.Invoke(item, title, "In Progress ...");

					// step advances by 2 per item, so step >> 1 is the number of items already
					// finished. For example, step 4 with 10 items gives "Rendering 3/10".
					var msgCaption = $"Rendering {(step >> 1) + 1}/{request?.Items.Count} - <b>{title}</b>...";
					if (pbiElement.RenderSettings != null && pbiElement.RenderSettings.DelayBeforeRenderEnabled)
					{
						var itemDelay = (int)pbiElement.RenderSettings.DelayBeforeRender;
						// Values below 100 are read as seconds and larger values as milliseconds.
						// For example, 5 becomes 5000 and shows "(5s wait)", while 2500 stays 2500
						// and shows "(2s wait)" through integer division.
						if (itemDelay < 100)
						{
							itemDelay = (int)(pbiElement.RenderSettings.DelayBeforeRender * 1000);
						}

						msgCaption += $" ({itemDelay / 1000}s wait)";
					}

					request?.OnProgress?.Invoke(
						new PBIRenderProgressEventArgs
						{
							CurrentStep = step + 1,
							TotalSteps = totalSteps,
							Message = msgCaption,
							PBIElement = item
						});
					request?.ApplicationDoEvents?.Invoke();

					// Size precedence is the element's own dimensions, then the request's override
					// delegate, and finally the size last rendered, when both of its sides are
					// positive.
					var renderSize = item.GetRenderDimensions(request.RenderSettings.CanvasDefaultSize);
					//If it is specific
					if (request.OverrideItemRenderDimensions != null)
					{
						renderSize = request.OverrideItemRenderDimensions(pbiElement);
					}
					if (pbiElement.LastRenderedSize.Width > 0 && pbiElement.LastRenderedSize.Height > 0)
					{
						renderSize = pbiElement.LastRenderedSize;
					}

					//Prepare bookmark from Report
					var savedBookmark = (item as PbiReport)?.SavedBookmark;
					if (savedBookmark == null)
					{
						savedBookmark = (item as PbiReport)?.Page?.ParentReport?.SavedBookmark;
					}

					var savedFilters = new ReportFilters();
					// For a visual, its own saved filters are cloned, and the page and report
					// levels come from the page's saved filters or, if none, its base filters. The
					// element's filter settings, or else the global ones, are then merged into all
					// three levels.
					if (item is PbiReportVisual inReportVisual)
					{
						savedFilters = inReportVisual?.SavedFilters?.CloneFilters();
						if (savedFilters == null)
						{
							savedFilters = new ReportFilters();
						}
						if (inReportVisual.Page != null)
						{
							if (inReportVisual.Page.SavedFilters != null)
							{
								savedFilters.PageFilter = inReportVisual.Page.SavedFilters?.PageFilter;
								savedFilters.ReportFilter = inReportVisual.Page.SavedFilters?.ReportFilter;
							}
							else
							{
								savedFilters.PageFilter = inReportVisual.Page.BaseFilters?.PageFilter;
								savedFilters.ReportFilter = inReportVisual.Page.BaseFilters?.ReportFilter;
							}
						}

						if (inReportVisual.FilterSettings != null && inReportVisual.FilterSettings.Count > 0)
						{
							if (savedFilters == null) savedFilters = new ReportFilters();

							savedFilters.VisualFilter = FilePropertiesHelper.MergeFilters(savedFilters?.VisualFilter, inReportVisual.FilterSettings);
							savedFilters.PageFilter = FilePropertiesHelper.MergeFilters(savedFilters?.PageFilter, inReportVisual.FilterSettings);
							savedFilters.ReportFilter = FilePropertiesHelper.MergeFilters(savedFilters?.ReportFilter, inReportVisual.FilterSettings);
						}
						else if (globalFilterSettings != null && globalFilterSettings.Count > 0)
						{
							if (savedFilters == null) savedFilters = new ReportFilters();

							savedFilters.VisualFilter = FilePropertiesHelper.MergeFilters(savedFilters?.VisualFilter, globalFilterSettings);
							savedFilters.PageFilter = FilePropertiesHelper.MergeFilters(savedFilters?.PageFilter, globalFilterSettings);
							savedFilters.ReportFilter = FilePropertiesHelper.MergeFilters(savedFilters?.ReportFilter, globalFilterSettings);
						}
					}

					// For a report, savedFilters is replaced by a clone of the page's saved
					// filters, which may be null. The page's filter settings, or else the global
					// ones, are merged into all three levels.
					if (item is PbiReport)
					{
						savedFilters = (item as PbiReport)?.Page?.SavedFilters?.CloneFilters();

						var reportFilters = (item as PbiReport)?.Page?.FilterSettings;
						if (reportFilters != null && reportFilters.Count > 0)
						{
							if (savedFilters == null) savedFilters = new ReportFilters();

							savedFilters.VisualFilter = FilePropertiesHelper.MergeFilters(savedFilters?.VisualFilter, reportFilters);
							savedFilters.PageFilter = FilePropertiesHelper.MergeFilters(savedFilters?.PageFilter, reportFilters);
							savedFilters.ReportFilter = FilePropertiesHelper.MergeFilters(savedFilters?.ReportFilter, reportFilters);
						}
						else if (globalFilterSettings != null && globalFilterSettings.Count > 0)
						{
							if (savedFilters == null) savedFilters = new ReportFilters();

							savedFilters.VisualFilter = FilePropertiesHelper.MergeFilters(savedFilters?.VisualFilter, globalFilterSettings);
							savedFilters.PageFilter = FilePropertiesHelper.MergeFilters(savedFilters?.PageFilter, globalFilterSettings);
							savedFilters.ReportFilter = FilePropertiesHelper.MergeFilters(savedFilters?.ReportFilter, globalFilterSettings);
						}
					}

					var req = new PbiVisualRendererRequest
					{
						RenderSize = new Size(renderSize.Width, renderSize.Height),
						Html = pbiElement.ElementType == PbiElementType.ReportServer ? string.Empty : pbiElement.CreateHtml(renderSize, new PbiCreateHtmlSettings
						{
							ReportNavigationEnabled = false,
							FilterPaneEnabled = false,
							Filters = savedFilters,
							BookmarkPaneEnabled = false,
							Bookmark = savedBookmark,
							SkipEnumerationReportPages = true,
							PBIAccess = new PBIAccess
							{
								AccessToken = request.AccessToken,
								TokenType = TokenType.Aad
							},
							Locale = request.RenderSettings.Locale,
							SlicerList = (item as PbiReport)?.Page?.ParentReport?.SavedSlicers != null ? (item as PbiReport)?.Page?.ParentReport?.SavedSlicers : (item as PbiReport)?.SavedSlicers
						}),
						PBIElement = item,
						MaxTimeout = request.RenderSettings.MaxTimeout,
						ManualCaptureEnabled = request.ManualCaptureEnabled,
						EnableDeveloperMode = request.EnableDeveloperMode
					};

					// A tile without a URL gets its dashboard address, with "me" as the group
					// segment for My Workspace.
					if (item.ElementType == PbiElementType.Tile && item.WebUrl == null)
					{
						var tile = item as PbiDashboardTile;
						item.WebUrl = string.Format("https://app.powerbi.com/groups/{0}/dashboards/{1}",
							tile?.Group?.IsMyWorkspace == true ? ("me") : tile.Group.Id, tile.Dashboard.Id);
					}

					// These copies from the parent report happen after req is built, so they
					// affect later attempts and later readers of the item, not this attempt's
					// HTML.
					if (item.ElementType == PbiElementType.Report && (item as PbiReport)?.SavedBookmark == null)
					{
						var inReport = item as PbiReport;
						inReport.SavedBookmark = inReport?.Page?.ParentReport?.SavedBookmark;
					}
					if (item.ElementType == PbiElementType.Report && (item as PbiReport)?.SavedSlicers == null)
					{
						var inReport = item as PbiReport;
						inReport.SavedSlicers = inReport?.Page?.ParentReport?.SavedSlicers;
					}
					if (item.ElementType == PbiElementType.Report && (item as PbiReport)?.BaseSlicers == null)
					{
						var inReport = item as PbiReport;
						inReport.BaseSlicers = inReport?.Page?.ParentReport?.BaseSlicers;
					}

					// The callback only runs when RenderVisualInternal writes an image, which
					// happens on success, partial success, report error or communication error.
					// Canceled and Unknown outcomes leave the map entry unchanged.
					RenderVisual(ctx, req, rManager, addwatermark, (bmpTempFile, renderResult) =>
					{
						request?.ApplicationDoEvents?.Invoke();

						var renderItem = new PBIRenderItem
						{
							Id = Guid.NewGuid().ToString("N"),
							Name = item.Title,
							TemporaryImageFilePath = bmpTempFile.TempFilePath,
							PbiElement = item,
							IncludeLinksToPowerBI = request.IncludeLinksToPowerBI
						};

						//This keep image during process and avoid deletition before tile was generated
						bmpTempFile.SkipDeleteTempFile = true;

						// Crop settings passed to AutoCropBorders for every element type. Each
						// type only chooses its own AutoCropSettings flag. The crop runs before
						// the margin border is added.
						var autoCropMaxNoBorderColor = 231;
						var autoCropAdditionalBorderHeight = 1;
						var autoCropAdditionalBorderWidth = 1;

						#region Image Processing

						// ReportPage and any other type fall through every branch and get no crop
						// or border.
						if (pbiElement.ElementType == PbiElementType.Report)
						{
							ImageProcessor.ProcessImage(bmpTempFile.TempFilePath, new IImageProcessAction[] { new AutoCropBorders
							{
								SkipWhiteBorders = request.RenderSettings.AutoCropSettings.AutoCropReport,
								MaxNoBorderColor = autoCropMaxNoBorderColor,
								AdditionalBorderHeight = autoCropAdditionalBorderHeight,
								AdditionalBorderWidth = autoCropAdditionalBorderWidth
							}, new AddBorder(request.RenderSettings.MarginSettings) }, true);
						}
						else if (pbiElement.ElementType == PbiElementType.ReportVisual)
						{
							ImageProcessor.ProcessImage(bmpTempFile.TempFilePath, new IImageProcessAction[] { new AutoCropBorders
							{
								SkipWhiteBorders = request.RenderSettings.AutoCropSettings.AutoCropReportVisual,
								MaxNoBorderColor = autoCropMaxNoBorderColor,
								AdditionalBorderHeight = autoCropAdditionalBorderHeight,
								AdditionalBorderWidth = autoCropAdditionalBorderWidth
							}, new AddBorder(request.RenderSettings.MarginSettings) }, true);
						}
						else if (pbiElement.ElementType == PbiElementType.Tile)
						{
							ImageProcessor.ProcessImage(bmpTempFile.TempFilePath, new IImageProcessAction[] { new AutoCropBorders
							{
								SkipWhiteBorders = request.RenderSettings.AutoCropSettings.AutoCropDashboardTile,
								MaxNoBorderColor = autoCropMaxNoBorderColor,
								AdditionalBorderHeight = autoCropAdditionalBorderHeight,
								AdditionalBorderWidth = autoCropAdditionalBorderWidth
							}, new AddBorder(request.RenderSettings.MarginSettings) }, true);
						}
						else if (pbiElement.ElementType == PbiElementType.Dashboard)
						{
							ImageProcessor.ProcessImage(bmpTempFile.TempFilePath, new IImageProcessAction[] { new AutoCropBorders
							{
								SkipWhiteBorders = request.RenderSettings.AutoCropSettings.AutoCropDashboard,
								MaxNoBorderColor = autoCropMaxNoBorderColor,
								AdditionalBorderHeight = autoCropAdditionalBorderHeight,
								AdditionalBorderWidth = autoCropAdditionalBorderWidth
							}, new AddBorder(request.RenderSettings.MarginSettings) }, true);
						}
						else if (pbiElement.ElementType == PbiElementType.ReportServer)
						{
							ImageProcessor.ProcessImage(bmpTempFile.TempFilePath, new IImageProcessAction[] { new AutoCropBorders
							{
								SkipWhiteBorders = request.RenderSettings.AutoCropSettings.AutoCropReportServer,
								MaxNoBorderColor = autoCropMaxNoBorderColor,
								AdditionalBorderHeight = autoCropAdditionalBorderHeight,
								AdditionalBorderWidth = autoCropAdditionalBorderWidth
							}, new AddBorder(request.RenderSettings.MarginSettings) }, true);
						}

						// Falls back to the default render settings' timestamp preferences when
						// the request has none.
						var toProcessTimestampPrefs = request.RenderSettings.TimestampSettings ?? PBIRenderSettings.GetDefaultRenderSettings().TimestampSettings;

						#endregion

						renderItem.LastRenderSize = req.RenderSize;
						renderItem.Status = ctx.RenderStatus;

						// The entry is replaced on every attempt that produced an image. An
						// earlier failed attempt's entry was already cleared by the retry step
						// below.
						renderItemsMap[item] = renderItem;
						// OnAfterItemRender runs before the timestamp and watermark are drawn onto
						// the file.
						request?.OnAfterItemRender?.Invoke(renderItem);
						var toAddTimestampToShapes = toProcessTimestampPrefs.AddTimeStampToShapes;
						ImageProcessor.AddTimestampAndWatermark(toProcessTimestampPrefs, renderItem.TemporaryImageFilePath, toAddTimestampToShapes, addwatermark, UnlicensedMessage, UnlicensedMessageDetails);
					});

					retryCount++;

					// retryCount already counts this attempt, so the first failure logs "Retry 1".
					if (ctx.RenderStatus != PBIRenderItemResultStatus.SuccessfullyPartially && ctx.RenderStatus != PBIRenderItemResultStatus.Successfully)
					{
						Log.Error($"Retry {retryCount}. Visual: '{item}' Status: '{ctx.RenderStatus}'. Message: '{ctx.RenderMessage}'");
					}


					// After the fourth attempt, retryCount is 4 and this block is skipped. The
					// last attempt's placeholder image then stays in the map as the item's result.
					if (retryCount <= MaxRetries &&
						ctx.RenderStatus != PBIRenderItemResultStatus.SuccessfullyPartially &&
						ctx.RenderStatus != PBIRenderItemResultStatus.Successfully &&
						!ctx.Response.Canceled)
					{
						// The image file of the failed attempt is removed before trying again, so
						// only the last attempt's image stays on disk; its entry goes with it until
						// an attempt stores a new image.
						if (renderItemsMap.TryGetValue(item, out var result))
						{
							try
							{
								if (result != null && !string.IsNullOrWhiteSpace(result.TemporaryImageFilePath) && File.Exists(result.TemporaryImageFilePath))
								{

									File.Delete(result.TemporaryImageFilePath);
								}
							}
							catch { }
							renderItemsMap[item] = null;
						}

						// For example, "ReportError - Retry 1 of 3" is reported with progress 0.
						ctx?.RenderRequest?.OnUpdateStatus?.Invoke(item, 0, $"{ctx.RenderStatus} - Retry {retryCount} of {MaxRetries}");
						ctx?.RenderRequest?.ApplicationDoEvents?.Invoke();
					}
				} while (
				retryCount <= MaxRetries &&
				ctx.RenderStatus != PBIRenderItemResultStatus.SuccessfullyPartially &&
				ctx.RenderStatus != PBIRenderItemResultStatus.Successfully &&
				!ctx.Response.Canceled);

				// The step count moves on even when the item failed or was canceled, keeping
				// captions aligned with item order. Batches running in parallel share it.
				Interlocked.Add(ref step, 2);
			}
		}
		/// <summary>
		/// Resizes the browser to the requested size, clears the context and network tracking,
		/// loads the item, then hands off to RenderVisualInternal, which waits, captures and
		/// invokes the action.
		/// </summary>
		private static void RenderVisual(PBIBrowserSessionContext ctx, PbiVisualRendererRequest req, BrowserResourcesManager resourceManager, bool addwatermark, Action<TempFile, PBIRenderItemResultStatus> action)
		{
			IPbiRenderableElement pbiElement = req.PBIElement;

			// Taken before ctx.Reset and ResetNetworkResources, so it records what was pending
			// from the previous item.
			ctx.SessionStatistics.TotalResourcesPending = ctx.ResourceManager.TotalResourcesPending;
			var offScreenBrowser = ctx.Browser;
			var browserSize = offScreenBrowser.WindowSize;

			//Fix for Report Page render problem
			Task.Delay(300).Wait();
			ctx.DoEvents?.Invoke();

			// Resizes only when the size differs, then pumps events around a 100 ms pause before
			// loading.
			if (browserSize.Width != req.RenderSize.Width || browserSize.Height != req.RenderSize.Height)
			{
				offScreenBrowser.Resize(req.RenderSize.Width, req.RenderSize.Height);
				ctx.DoEvents?.Invoke();
				Task.Delay(100).Wait();
				ctx.DoEvents?.Invoke();
			}

			ctx.Reset();
			ctx.ResourceManager.ResetNetworkResources();
			
			// Developer mode writes the HTML to a temporary .html file and loads it by file URI
			// instead of a data URI. The file is deleted when the using block ends, after
			// rendering finishes.
			if (req.EnableDeveloperMode)
			{
				using (var htmlFile = TempFile.GenerateTempFileNameWithExtension("html"))
				{
					File.WriteAllText(htmlFile.TempFilePath, req.Html);

					String url = new Uri(htmlFile.TempFilePath).AbsoluteUri;
					if (pbiElement.ElementType == PbiElementType.ReportServer)
					{
						//PBIRS:
						url = pbiElement.WebUrl;
					}
					
					offScreenBrowser.Browser.GetMainFrame().LoadUrl(url);
					RenderVisualInternal(ctx, req, action, pbiElement, offScreenBrowser);
				}
			}
			else
			{
				var mainFrame = offScreenBrowser.Browser.GetMainFrame();

				if (pbiElement.ElementType == PbiElementType.ReportServer)
				{
					//PBIRS:
					mainFrame.LoadUrl(pbiElement.WebUrl);
				}
				else
				{
					// A fresh frame with no URL is first pointed at about:blank, which the
					// load-start handler recognises. The HTML then goes in as a data URI built by
					// HtmlString.
					if (string.IsNullOrWhiteSpace(mainFrame.Url))
						mainFrame.LoadUrl("about:blank");

					var html = new HtmlString(req.Html);
					mainFrame.LoadUrl(html.ToDataUriString());
				}

				RenderVisualInternal(ctx, req, action, pbiElement, offScreenBrowser);

			}
		}

		/// <summary>
		/// Waits for the page to load, then polls until the item is ready, canceled, failed or out
		/// of time. It sets ctx.RenderStatus and the item's last status, then captures the surface
		/// or draws a placeholder by that status.
		/// </summary>
		private static void RenderVisualInternal(PBIBrowserSessionContext ctx, PbiVisualRendererRequest req, Action<TempFile, PBIRenderItemResultStatus> action, IPbiRenderableElement item, CefWebBrowserOffscreen offScreenBrowser)
		{
			const int intervalSnapshotMs = 500;

			// A non-zero result skips polling entirely. The status is then whatever the context
			// holds, and the switch below acts on it.
			var waitResult = ctx.WaitForLoadComplete(intervalSnapshotMs, req.MaxTimeout);
			if (waitResult != 0)
			{
				offScreenBrowser?.Browser?.StopLoad();
			}
			else
			{
				var currentDelay = item.RenderSettings?.DelayBeforeRenderEnabled == true
					? item.RenderSettings.DelayBeforeRender
					: ctx.RenderRequest.RenderSettings.DefaultDelayBeforeRender;

				// The pause after the last paint is the item's or the default delay, capped at
				// MaxTimeout and raised to at least 3000 ms. For example, a 1500 ms delay with a
				// 60000 ms timeout becomes 3000 ms.
				var delay = Math.Min(req.MaxTimeout, currentDelay);
				if (delay < 3000)
				{
					delay = 3000; //minimum duration to complete animations
				}

				ctx.SessionStatistics.RenderStart = DateTime.Now;

				// In manual capture mode, neither the timeout nor the idle check ends the loop.
				// Only ManualCaptureAndContinue, a cancel or a report error does.
				var manualCapture = req.ManualCaptureEnabled || item?.RenderSettings?.UserControlledWaitDelayEnabled == true;
				if (manualCapture)
				{
					ctx?.RenderRequest?.OnUpdateStatus?.Invoke(item, 1000, "Waiting Take Snapshot ...");
					ctx?.RenderRequest?.ApplicationDoEvents?.Invoke();
				}
				else
				{
					ctx?.RenderRequest?.OnUpdateStatus?.Invoke(item, 0, "Loading Resources ...");
					ctx?.RenderRequest?.ApplicationDoEvents?.Invoke();
				}

				bool completeCaptured = false;
				var lastStatusTick = DateTime.Now;
				var startTicks = DateTime.Now;
				while (true)
				{
					// The checks run in a fixed order: manual continue, cancel, report error,
					// timeout, then idleness. A cancel on the same pass as a report error
					// therefore wins.
					if (ctx?.ManualCaptureAndContinue?.Invoke() == true)
					{
						ctx.RenderStatus = PBIRenderItemResultStatus.Successfully;
						item.LastRenderStatus = PBIRenderItemResultStatus.Successfully;
						item.LastRenderStatusMessage = string.Empty;
						break;
					}

					if (ctx?.CheckCancel?.Invoke() == true)
					{
						offScreenBrowser.Browser.StopLoad();
						ctx.RenderStatus = PBIRenderItemResultStatus.Canceled;
						item.LastRenderStatus = PBIRenderItemResultStatus.Canceled;
						item.LastRenderStatusMessage = string.Empty;
						ctx.Response.Canceled = true;
						break;
					}

					if (ctx.ReportError)
					{
						ctx.RenderStatus = PBIRenderItemResultStatus.ReportError;
						item.LastRenderStatus = PBIRenderItemResultStatus.ReportError;
						item.LastRenderStatusMessage = ctx.RenderMessage;
						break;
					}

					var totalWait = DateTime.Now - startTicks;
					// The timeout is measured from the start of polling, not from the page load.
					// On timeout the page is still captured, with a warning status.
					if (!manualCapture && totalWait.TotalMilliseconds > req.MaxTimeout)
					{
						ctx.RenderStatus = PBIRenderItemResultStatus.SuccessfullyPartially;
						ctx.RenderMessage = "Warning - The visual took a long time to render";
						item.LastRenderStatusMessage = "Warning - The visual took a long time to render";
						item.LastRenderStatus = PBIRenderItemResultStatus.SuccessfullyPartially;
						break;

					}

					ctx.SessionStatistics.TotalResourcesPending = ctx.ResourceManager.TotalResourcesPending;
					ctx.SessionStatistics.NetworkResources = ctx.ResourceManager.GetNetworkResources();

					// Readiness needs no pending network resources and a surface that is neither
					// all white nor all black.
					if (ctx.ResourceManager.TotalResourcesPending <= 0)
					{
						var isSurfaceWhiteOnly = offScreenBrowser.Surface.IsWhiteOnlySurface;
						var isSurfaceBlackOnly = offScreenBrowser.Surface.IsBlackOnlySurface;

						if (!isSurfaceWhiteOnly && !isSurfaceBlackOnly)
						{
							if (!completeCaptured)
							{
								ctx.SessionStatistics.ReadyToCapture = DateTime.Now;

								if (!manualCapture)
								{
									ctx?.RenderRequest?.OnUpdateStatus?.Invoke(item, 0, "Rendering ...");
									ctx?.RenderRequest?.ApplicationDoEvents?.Invoke();
								}

								completeCaptured = true;
							}

							var now = DateTime.Now;
							var lastPaintDate = offScreenBrowser.Surface.LastPaintTimestamp;
							var dlay = (now - lastPaintDate).TotalMilliseconds;
							int extraWait = ctx.ResourceManager.MapsDetected ? ctx.RenderRequest.RenderSettings.MapsRenderDelay : 0;

							// For example, a 3000 ms delay plus a 2000 ms maps delay means 5000 ms
							// must pass since the last paint.
							var requiredDelay = delay + extraWait;

							if (dlay >= requiredDelay)
							{
								ctx.SessionStatistics.RenderWaitDelay = dlay;

								if (!manualCapture)
								{
									ctx.RenderStatus = PBIRenderItemResultStatus.Successfully;
									item.LastRenderStatus = PBIRenderItemResultStatus.Successfully;
									item.LastRenderStatusMessage = string.Empty;
									break;
								}
							}
							// Together with the previous check, this accepts any idle time for
							// report-server items. They finish as soon as nothing is pending and
							// the surface shows content.
							if (dlay <= requiredDelay && item != null && item.ElementType == PbiElementType.ReportServer)
							{
								ctx.SessionStatistics.RenderWaitDelay = dlay;

								if (!manualCapture)
								{
									ctx.RenderStatus = PBIRenderItemResultStatus.Successfully;
									item.LastRenderStatus = PBIRenderItemResultStatus.Successfully;
									item.LastRenderStatusMessage = string.Empty;
									break;
								}
							}
						}
					}

					if (manualCapture)
					{
						//wait progress status
						var passedTime = (DateTime.Now - lastStatusTick).TotalMilliseconds;
						// Every 1.5 seconds, the session statistics go to the host as a status
						// update with progress 2000.
						if (passedTime > 1500)
						{
							ctx?.RenderRequest?.OnUpdateStatus?.Invoke(item, 2000, ctx.SessionStatistics);
							lastStatusTick = DateTime.Now;
						}
					}
					// Sleeps up to 300 ms between passes, or less if a handler has set the event.
					ctx.NavigationCompletedEvent.WaitOne(300);
					ctx.DoEvents?.Invoke();

				}
			}

			switch (ctx.RenderStatus)
			{
				// No image is produced, so the callback is not invoked and the item's map entry is
				// left unchanged.
				case PBIRenderItemResultStatus.Unknown:
				case PBIRenderItemResultStatus.Canceled:
					break;

				case PBIRenderItemResultStatus.SuccessfullyPartially:
				case PBIRenderItemResultStatus.Successfully:
					using (var bmpTempFile = TempFile.GenerateTempFileNameWithExtension(".bmp"))
					{
						//Wait before capture
						int attempts = 0;
						// Forces a repaint with the paint event suspended, then checks again.
						// attempts reaches 4 after four blank surfaces, and the bitmap is then
						// saved anyway.
						do
						{
							offScreenBrowser.Surface.SuspendOnSurfacePaintEvent = true;
							offScreenBrowser.Invalidate();
							offScreenBrowser.Surface.SuspendOnSurfacePaintEvent = false;

							ctx.NavigationCompletedEvent.WaitOne(300);

							if (item != null && item.ElementType == PbiElementType.ReportServer)
							{
								// Report-server items wait their full configured delay again on
								// every capture attempt. Here the value is taken as milliseconds,
								// without the seconds conversion used for the caption.
								Task.Delay((int)(item.RenderSettings.DelayBeforeRenderEnabled
									? item.RenderSettings.DelayBeforeRender
									: ctx.RenderRequest.RenderSettings.DefaultDelayBeforeRender)).Wait();
							}

							ctx.DoEvents?.Invoke();

							var isSurfaceWhiteOnly = offScreenBrowser.Surface.IsWhiteOnlySurface;
							var isSurfaceBlackOnly = offScreenBrowser.Surface.IsBlackOnlySurface;

							if (isSurfaceWhiteOnly || isSurfaceBlackOnly)
							{
								attempts++;
							}
							else
							{
								break;
							}
						}
						while (attempts <= 3);

						using (var tempImage = offScreenBrowser.Surface.GetBitmap())
						{
							// The image is written in PNG format, whatever the file extension.
							tempImage.Save(bmpTempFile.TempFilePath, ImageFormat.Png);
						}

						action?.Invoke(bmpTempFile, ctx.RenderStatus);
					}

					break;

				case PBIRenderItemResultStatus.CommunicationError:
				case PBIRenderItemResultStatus.ReportError:
				    using (var bmpTempFile = TempFile.GenerateTempFileNameWithExtension(".bmp"))
				    {
					    // Communication errors and report errors draw different resource icons
					    // onto the same placeholder layout.
					    if (ctx.RenderStatus == PBIRenderItemResultStatus.CommunicationError)
						    GenerateProblemImage(item, req, "PBISSTimeout", bmpTempFile);
					    else
						    GenerateProblemImage(item, req, "PBISSReportError", bmpTempFile);
					    action?.Invoke(bmpTempFile, ctx.RenderStatus);
				    }

				    break;

		    }
		}

		/// <summary>
		/// Draws a placeholder the size of the render: a light grey fill, a resource icon at (10,
		/// 40) if the resource exists, and "Rendering &lt;type label&gt; &lt;title&gt;" in 18 pt
		/// bold Arial at (10, 10). It is saved as PNG to the given temp file.
		/// </summary>
		private static void GenerateProblemImage(IPbiRenderableElement item, PbiVisualRendererRequest req, string resourceName, TempFile bmpRenderFile)
	    {
		    using (var bmp = new Bitmap(req.RenderSize.Width, req.RenderSize.Height))
		    {
			    using (Graphics g = Graphics.FromImage(bmp))
			    {
				    using (SolidBrush myBrush = new SolidBrush(Color.FromArgb(234, 234, 234)))
				    {
					    g.FillRectangle(myBrush, new Rectangle(0, 0, bmp.Width, bmp.Height));
				    }

				    // A missing resource, or one that is not a Bitmap, gives null, and the icon is
				    // skipped.
				    var icon = Resources.ResourceManager.GetObject(resourceName) as Bitmap;

				    if (icon != null)
				    {
					    g.DrawImageUnscaled(icon, 10, 40);
					    icon.Dispose();
				    }

				    using (Font arialFont = new Font("Arial", 18, FontStyle.Bold))
				    {
					    var message = $"Rendering {GetLabel(item.ElementType)} {item.Title}";
					    var sf = g.MeasureString(message, arialFont);
					    var x = 10;
					    var y = 10;
					    g.DrawString(message, arialFont, Brushes.DarkGray, x, y);
				    }
			    }

			    bmp.Save(bmpRenderFile.TempFilePath, ImageFormat.Png);
		    }
	    }

		/// <summary>
		/// Display label for the placeholder caption. Types without a case give an empty string,
		/// which leaves a double space in the caption.
		/// </summary>
		private static string GetLabel(PbiElementType type)
		{
			string retVal = string.Empty;
			switch (type)
			{
				case PbiElementType.Dashboard:
					retVal = "Dashboard";
					break;
				case PbiElementType.Tile:
					retVal = "Tile";
					break;
				case PbiElementType.Report:
					retVal = "Report";
					break;

				case PbiElementType.ReportPage:
					retVal = "Report Page";
					break;
				case PbiElementType.ReportVisual:
					retVal = "Report Visual";
					break;

				case PbiElementType.ReportServer:
					retVal = "Report Server";
					break;
				default:
					break;
			}

			return retVal;
		}

		/// <summary>
		/// Splits items into consecutive batches of batchSize. For example, 7 items with size 3
		/// give batches of 3, 3 and 1. An empty list gives one empty batch, and null gives none.
		/// With more than one item, a batchSize of 0 makes the modulo throw.
		/// </summary>
		private static List<List<IPbiRenderableElement>> CreateJobBatches(List<IPbiRenderableElement> allItems, int batchSize)
	    {
		    var batches = new List<List<IPbiRenderableElement>>();
			if (allItems != null)
			{
				var newBatch = new List<IPbiRenderableElement>();
				batches.Add(newBatch);

				for (int k = 0; k < allItems.Count; k++)
				{
					// A new batch starts at every multiple of batchSize except 0, since the first
					// batch already exists.
					if (k > 0 && (k % batchSize) == 0)
					{

						newBatch = new List<IPbiRenderableElement>();
						batches.Add(newBatch);
					}

					newBatch.Add(allItems[k]);
				}
			}

	        return batches;
	    }
    }
}
