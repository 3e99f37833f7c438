// Stand-in for CefGlue.Offscreen's CefWebBrowserOffscreen and its event arguments: a windowless
// Chromium browser that paints into a BitmapSurface. It loads nothing from the network: each load
// raises LoadStarted, paints the page plainly and raises LoadEnd.
using System;
using System.Drawing;
using Xilium.CefGlue;

namespace CefGlue.Offscreen
{
    public class CefWebBrowserOffscreen : IDisposable
    {
        private CefBrowser _browser;
        private string _pageText;

        public CefWebBrowserOffscreen(Size size)
        {
            WindowSize = size;
            Surface = new BitmapSurface(size);
        }

        /// <summary>
        /// Raised on the browser's thread, in this order for each load: LoadStarted (the frame's Url
        /// is already the new one), a paint of Surface (its OnSurfacePaint), LoadEnd.
        /// </summary>
        public event EventHandler<LoadStartEventArgs> LoadStarted;
        public event EventHandler<LoadEndEventArgs> LoadEnd;
        /// <summary>Never raised: every page the stand-in is given loads.</summary>
        public event EventHandler<LoadErrorEventArgs> LoadError;
        /// <summary>Never raised: the stand-in runs no script.</summary>
        public event EventHandler<ConsoleMessageEventArgs> ConsoleMessage;

        public BitmapSurface Surface { get; }

        /// <summary>Null until the browser has come up on its own thread after CreateBrowser.</summary>
        public CefBrowser Browser { get; private set; }

        public Size WindowSize { get; private set; }

        /// <summary>Starts the browser and returns at once; its frame is empty until the first load.</summary>
        public void CreateBrowser()
        {
            var browser = new CefBrowser(OnLoad);
            _browser = browser;
            browser.Post(() => Browser = browser);
        }

        public void Resize(int width, int height)
        {
            WindowSize = new Size(width, height);
            _browser?.Post(Paint);
        }

        public void Invalidate()
        {
            _browser?.Post(Paint);
        }

        public void Dispose()
        {
            _browser?.Close();
        }

        private void OnLoad(CefFrame frame, string pageText)
        {
            LoadStarted?.Invoke(this, new LoadStartEventArgs(frame));
            _pageText = pageText;
            Paint();
            LoadEnd?.Invoke(this, new LoadEndEventArgs(frame));
        }

        private void Paint()
        {
            Surface.Paint(WindowSize, _pageText);
        }
    }

    public class LoadStartEventArgs : EventArgs
    {
        internal LoadStartEventArgs(CefFrame frame)
        {
            Frame = frame;
        }

        public CefFrame Frame { get; }
    }

    public class LoadEndEventArgs : EventArgs
    {
        internal LoadEndEventArgs(CefFrame frame)
        {
            Frame = frame;
        }

        public CefFrame Frame { get; }
    }

    public class LoadErrorEventArgs : EventArgs
    {
        private LoadErrorEventArgs()
        {
        }
    }

    public class ConsoleMessageEventArgs : EventArgs
    {
        private ConsoleMessageEventArgs()
        {
        }

        public string Message { get; }
        public int Line { get; }
    }
}
