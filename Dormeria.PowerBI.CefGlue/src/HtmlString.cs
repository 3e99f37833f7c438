using System;
using System.Text;

namespace Dormeria.PowerBI.CefGlue
{
	/// <summary>
	/// An HTML page handed to the browser as a data: URI, so nothing is written to disk.
	/// </summary>
	public class HtmlString
	{
		private readonly string _html;
		private readonly bool _base64;

		/// <param name="html">The whole page.</param>
		/// <param name="base64">Encode the page as base64 (the default); otherwise it is percent-encoded.</param>
		public HtmlString(string html, bool base64 = true)
		{
			_html = html ?? string.Empty;
			_base64 = base64;
		}

		public string ToDataUriString()
		{
			return _base64
				? "data:text/html;base64," + Convert.ToBase64String(Encoding.UTF8.GetBytes(_html))
				: "data:text/html;charset=utf-8," + Uri.EscapeDataString(_html);
		}
	}
}
