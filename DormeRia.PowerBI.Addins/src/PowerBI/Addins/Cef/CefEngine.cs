using System;
using System.IO;
using Xilium.CefGlue;

namespace DormeRia.PowerBI.Addins.Cef
{
    /// <summary>
    /// Starts and stops the embedded browser runtime of the add-in. Every browser child process runs
    /// BrowserSubprocess.exe, which ships beside the add-in's assembly.
    /// </summary>
    public static class CefEngine
    {
        private static bool _initialized;

        /// <summary>
        /// The add-in's own folder: its code base, since a host may run a shadow copy of it.
        /// </summary>
        public static string BrowserSubprocessPath =>
            Path.Combine(Path.GetDirectoryName(new Uri(typeof(CefEngine).Assembly.CodeBase).LocalPath), "BrowserSubprocess.exe");

        /// <summary>
        /// True once the runtime has started with a subprocess file that is still there (an
        /// anti-virus may have removed it).
        /// </summary>
        public static bool BrowserSubprocessIsRunning => _initialized && File.Exists(BrowserSubprocessPath);

        /// <summary>
        /// A runtime that cannot start leaves BrowserSubprocessIsRunning false; the preview then
        /// tells the user, so the add-in itself still starts.
        /// </summary>
        public static void Initialize()
        {
            if (_initialized)
                return;

            try
            {
                CefRuntime.Load();
                CefRuntime.Initialize(new CefMainArgs(new string[0]), new CefSettings
                {
                    BrowserSubprocessPath = BrowserSubprocessPath,
                    MultiThreadedMessageLoop = true,
                    WindowlessRenderingEnabled = true
                }, new AddinCefApp(), IntPtr.Zero);
                _initialized = true;
            }
            catch (Exception)
            {
                _initialized = false;
            }
        }

        public static void Shutdown()
        {
            if (!_initialized)
                return;

            CefRuntime.Shutdown();
            _initialized = false;
        }

        private class AddinCefApp : CefApp
        {
        }
    }
}
