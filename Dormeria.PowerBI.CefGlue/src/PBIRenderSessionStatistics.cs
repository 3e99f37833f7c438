using System;
using System.Collections.Generic;

namespace Dormeria.PowerBI.CefGlue
{
	/// <summary>
	/// Timings and network figures of the item a browser session is rendering; the engine hands it
	/// to OnUpdateStatus with code 2000 while a manual capture waits.
	/// </summary>
	public class PBIRenderSessionStatistics
	{
		public DateTime LoadStarted { get; set; }
		public DateTime LoadEnded { get; set; }
		public DateTime RenderStart { get; set; }
		public DateTime ReadyToCapture { get; set; }
		public double RenderWaitDelay { get; set; }
		public int TotalResourcesPending { get; set; }
		public List<string> NetworkResources { get; set; }

		public void Reset()
		{
			LoadStarted = LoadEnded = RenderStart = ReadyToCapture = DateTime.MinValue;
			RenderWaitDelay = 0;
			TotalResourcesPending = 0;
			NetworkResources = null;
		}
	}
}
