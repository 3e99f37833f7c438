// Stand-in for Xilium.CefGlue's CefBrowser and CefFrame (a Chromium browser and its frames), with
// CefRequest, CefResourceHandler and CefBrowserSettings as bare types: the browser loads nothing from
// the network and runs no script.
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace Xilium.CefGlue
{
    /// <summary>
    /// A browser with one frame. Its loads run one after another on the browser's own thread, as
    /// Chromium's run on its UI thread: each sets the frame's URL and then hands the page's text to the
    /// host (the WinForms control or the offscreen browser), which raises its events and paints it.
    /// </summary>
    public sealed class CefBrowser
    {
        private readonly BlockingCollection<Action> _tasks = new BlockingCollection<Action>();
        private readonly Action<CefFrame, string> _onLoad;
        private readonly CefFrame _mainFrame;
        private volatile bool _closed;

        internal CefBrowser(Action<CefFrame, string> onLoad)
        {
            _onLoad = onLoad;
            _mainFrame = new CefFrame(this, 1);
            new Thread(Run) { IsBackground = true, Name = "CefBrowser" }.Start();
        }

        public CefFrame GetMainFrame()
        {
            return _mainFrame;
        }

        public long[] GetFrameIdentifiers()
        {
            return new[] { _mainFrame.Identifier };
        }

        public CefFrame GetFrame(long identifier)
        {
            return identifier == _mainFrame.Identifier ? _mainFrame : null;
        }

        /// <summary>Every load ends as soon as it starts, so there is nothing in flight to stop.</summary>
        public void StopLoad()
        {
        }

        internal void Load(CefFrame frame, string url)
        {
            Post(() =>
            {
                frame.Url = url;
                _onLoad(frame, PageView.GetText(url));
            });
        }

        /// <summary>Queues work for the browser's thread; a closed browser takes none.</summary>
        internal void Post(Action action)
        {
            try
            {
                _tasks.Add(action);
            }
            catch (InvalidOperationException)
            {
            }
        }

        internal void Close()
        {
            _closed = true;
            _tasks.CompleteAdding();
        }

        private void Run()
        {
            foreach (var task in _tasks.GetConsumingEnumerable())
            {
                if (_closed)
                    break;
                // A failing event handler is reported and does not stop the browser.
                try
                {
                    task();
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine(ex);
                }
            }
        }
    }

    public sealed class CefFrame
    {
        internal CefFrame(CefBrowser browser, long identifier)
        {
            Browser = browser;
            Identifier = identifier;
        }

        public CefBrowser Browser { get; }

        internal long Identifier { get; }

        /// <summary>The URL of the last load that started; empty until the first.</summary>
        public string Url { get; internal set; } = string.Empty;

        public void LoadUrl(string url)
        {
            Browser.Load(this, url);
        }

        /// <summary>The scripts the frame was asked to run, in order.</summary>
        internal readonly ConcurrentQueue<string> Scripts = new ConcurrentQueue<string>();

        /// <summary>The stand-in has no script engine: the code is kept, not run.</summary>
        public void ExecuteJavaScript(string code, string url, int line)
        {
            Scripts.Enqueue(code);
        }
    }

    /// <summary>A network request; the stand-in makes none.</summary>
    public sealed class CefRequest
    {
        private CefRequest()
        {
        }
    }

    /// <summary>Answers an intercepted request; the stand-in makes no requests, so none is asked.</summary>
    public abstract class CefResourceHandler
    {
    }

    /// <summary>Per-browser settings, accepted and ignored.</summary>
    public sealed class CefBrowserSettings
    {
    }
}
