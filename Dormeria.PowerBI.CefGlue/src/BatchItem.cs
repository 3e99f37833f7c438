using DormeRia.PowerBI.Models;

namespace Dormeria.PowerBI.CefGlue
{
	/// <summary>
	/// An element queued for one browser session; Processed is set once the session has handled it.
	/// </summary>
	internal class BatchItem
	{
		public IPbiRenderableElement Element { get; set; }
		public bool Processed { get; set; }
	}
}
