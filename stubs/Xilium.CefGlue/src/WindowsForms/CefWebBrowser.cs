// Stand-in for Xilium.CefGlue.WindowsForms' CefWebBrowser control, as customised for this add-in
// (resource interception, offscreen settings), and its ConsoleMessageEventArgs: a Chromium browser
// in a window. It loads nothing from the network and shows each page plainly, white with the page's
// title (or URL) in black.
using System;
using System.Drawing;
using System.Windows.Forms;
using CefGlue.Offscreen;

namespace Xilium.CefGlue.WindowsForms
{
    public class CefWebBrowser : Control
    {
        private string _pageText;

        public CefWebBrowser()
        {
            Browser = new CefBrowser(OnLoad);
        }

        public CefBrowser Browser { get; }

        /// <summary>Loaded when the control's window is created.</summary>
        public string StartUrl { get; set; }

        /// <summary>Never raised: the stand-in runs no script.</summary>
        public event EventHandler<ConsoleMessageEventArgs> ConsoleMessage;

        /// <summary>Asked for each network request; the stand-in makes none, so these are kept and not called.</summary>
        public Func<CefBrowser, CefFrame, CefRequest, bool> CheckInterceptResourceHandler { get; set; }
        public Func<CefBrowser, CefFrame, CefRequest, CefResourceHandler> GetResourceHandler { get; set; }

        // Settings of the browser and its rendering, accepted and ignored.
        public BitmapSurface BitmapSurface { get; set; }
        public CefBrowserSettings BrowserSettings { get; set; }
        public bool EnablePopupWindows { get; set; }
        public bool IsOffScreen { get; set; }
        public Size OffScreenRenderSize { get; set; }
        public bool ShowContextMenu { get; set; }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (!string.IsNullOrEmpty(StartUrl))
                Browser.GetMainFrame().LoadUrl(StartUrl);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            PageView.Paint(e.Graphics, ClientSize, _pageText);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Browser.Close();
            base.Dispose(disposing);
        }

        /// <summary>Runs on the browser's thread; the control repaints on its own thread.</summary>
        private void OnLoad(CefFrame frame, string pageText)
        {
            _pageText = pageText;
            if (IsHandleCreated)
                BeginInvoke((Action)Invalidate);
        }
    }

    public class ConsoleMessageEventArgs : EventArgs
    {
        private ConsoleMessageEventArgs()
        {
        }

        public string Message { get; }
    }
}
