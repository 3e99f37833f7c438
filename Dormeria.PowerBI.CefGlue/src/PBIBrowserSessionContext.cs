using System;
using System.Threading;
using CefGlue.Offscreen;
using DormeRia.PowerBI;
using DormeRia.PowerBI.Models;

namespace Dormeria.PowerBI.CefGlue
{
	/// <summary>
	/// The state of one offscreen browser session: what the browser's load and console events have
	/// reported, and the outcome of the item being rendered. The flags are set on the browser's
	/// thread and read on the render thread.
	/// </summary>
	public class PBIBrowserSessionContext
	{
		public PBIRenderResponse Response { get; set; }
		public BrowserResourcesManager ResourceManager { get; set; }
		public Func<bool> CheckCancel { get; set; }
		public Func<bool> ManualCaptureAndContinue { get; set; }
		public PBIRenderSessionStatistics SessionStatistics { get; set; }
		public Action DoEvents { get; set; }
		public PBIRenderRequest RenderRequest { get; set; }
		public CefWebBrowserOffscreen Browser { get; set; }
		/// <summary>Set by every event that can end a wait.</summary>
		public ManualResetEvent NavigationCompletedEvent { get; set; }

		/// <summary>The browser's first navigation (about:blank, or the Power BI host) started / completed.</summary>
		public volatile bool NavigationStarted;
		public volatile bool NavigationCompleted;
		public volatile bool PageRendered;
		public volatile bool ReportRendered;
		public volatile bool ReportError;
		public volatile string RenderMessage;
		public volatile PBIRenderItemResultStatus RenderStatus;

		/// <summary>
		/// Clears the outcome of the previous item before the next one loads. The navigation flags
		/// stay: about:blank, whose load sets them, is loaded only into the browser's empty frame,
		/// before its first item.
		/// </summary>
		public void Reset()
		{
			PageRendered = false;
			ReportRendered = false;
			ReportError = false;
			RenderMessage = null;
			RenderStatus = PBIRenderItemResultStatus.Unknown;
			if (NavigationCompletedEvent != null && !NavigationCompletedEvent.SafeWaitHandle.IsClosed)
				NavigationCompletedEvent.Reset();
		}

		/// <summary>
		/// Waits, pumping DoEvents every intervalMs, until the navigation has completed or the page
		/// reports itself rendered. Returns 0 then; 1 after maxTimeoutMs (RenderStatus
		/// CommunicationError); 2 when CheckCancel asks to stop (RenderStatus Canceled, the
		/// response marked canceled).
		/// </summary>
		public int WaitForLoadComplete(int intervalMs, int maxTimeoutMs)
		{
			var start = DateTime.Now;
			while (!NavigationCompleted && !PageRendered && !ReportRendered)
			{
				if (CheckCancel?.Invoke() == true)
				{
					RenderStatus = PBIRenderItemResultStatus.Canceled;
					if (Response != null)
						Response.Canceled = true;
					return 2;
				}

				if ((DateTime.Now - start).TotalMilliseconds > maxTimeoutMs)
				{
					RenderStatus = PBIRenderItemResultStatus.CommunicationError;
					RenderMessage = "The page did not load in time";
					return 1;
				}

				NavigationCompletedEvent.WaitOne(intervalMs);
				DoEvents?.Invoke();
			}

			// The wake-up is used up here, so the render loop's waits poll again until a new event.
			NavigationCompletedEvent.Reset();
			return 0;
		}
	}
}
