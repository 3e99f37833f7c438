using System;
using System.Collections.Generic;
using CefGlue.Offscreen;
using Xilium.CefGlue;

namespace Dormeria.PowerBI.CefGlue
{
	/// <summary>
	/// Tracks what a browser loads: the loads still pending, the list of requested resources and
	/// whether a map service was among them. For the preview control it decides which requests are
	/// answered locally.
	/// </summary>
	public class BrowserResourcesManager
	{
		private readonly object _sync = new object();
		private readonly List<string> _networkResources = new List<string>();
		private int _pending;

		public int TotalResourcesPending
		{
			get { lock (_sync) return _pending; }
		}

		/// <summary>True once a resource of the map service (Bing Maps) was requested.</summary>
		public bool MapsDetected { get; private set; }

		public void InitResourceTracking(CefWebBrowserOffscreen browser)
		{
			browser.LoadStarted += OnLoadStarted;
			browser.LoadEnd += OnLoadEnd;
			browser.LoadError += OnLoadError;
		}

		public void ReleaseResourceTracking(CefWebBrowserOffscreen browser)
		{
			browser.LoadStarted -= OnLoadStarted;
			browser.LoadEnd -= OnLoadEnd;
			browser.LoadError -= OnLoadError;
		}

		public void ResetNetworkResources()
		{
			lock (_sync)
			{
				_networkResources.Clear();
				_pending = 0;
				MapsDetected = false;
			}
		}

		public List<string> GetNetworkResources()
		{
			lock (_sync) return new List<string>(_networkResources);
		}

		/// <summary>No asset of the pages is served locally: every request goes to the network.</summary>
		public bool CheckInterceptResourceHandler(CefRequest request)
		{
			return false;
		}

		/// <summary>The handler for intercepted requests; none are intercepted, so there is none.</summary>
		public static CefResourceHandler GetResourceHandler()
		{
			return null;
		}

		private void OnLoadStarted(object sender, LoadStartEventArgs e)
		{
			var url = e.Frame.Url ?? string.Empty;
			lock (_sync)
			{
				_networkResources.Add(url);
				_pending++;
				if (url.IndexOf("virtualearth.net", StringComparison.OrdinalIgnoreCase) >= 0)
					MapsDetected = true;
			}
		}

		private void OnLoadEnd(object sender, LoadEndEventArgs e)
		{
			lock (_sync) _pending--;
		}

		private void OnLoadError(object sender, LoadErrorEventArgs e)
		{
			lock (_sync) _pending--;
		}
	}
}
