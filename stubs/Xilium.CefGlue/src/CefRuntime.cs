// Stand-in for Xilium.CefGlue's CefRuntime, CefMainArgs, CefSettings, CefApp, CefCommandLine and
// CefRenderProcessHandler (Chromium Embedded's process start-up and shut-down): no Chromium is loaded.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Xilium.CefGlue
{
    public static class CefRuntime
    {
        private static bool _loaded;

        public static void Load()
        {
            _loaded = true;
        }

        public static void EnableHighDpiSupport()
        {
            CheckLoaded();
        }

        /// <summary>
        /// Runs the child process that the arguments name with their --type= switch and returns its exit
        /// code; returns -1 when they name none, that is when the caller is the browser process itself.
        /// </summary>
        public static int ExecuteProcess(CefMainArgs args, CefApp application, IntPtr windowsSandboxInfo)
        {
            CheckLoaded();
            var type = args.Args.FirstOrDefault(a => a.StartsWith("--type=", StringComparison.Ordinal));
            if (type == null)
                return -1;

            application?.OnBeforeCommandLineProcessing(type.Substring("--type=".Length), new CefCommandLine(args.Args));
            // The stand-in's child processes have no renderer, GPU or utility work to do: they end at once.
            return 0;
        }

        public static void Initialize(CefMainArgs args, CefSettings settings, CefApp application, IntPtr windowsSandboxInfo)
        {
            CheckLoaded();
            application?.OnBeforeCommandLineProcessing(string.Empty, new CefCommandLine(args.Args));
        }

        public static void Shutdown()
        {
            CheckLoaded();
        }

        private static void CheckLoaded()
        {
            if (!_loaded)
                throw new InvalidOperationException("CefRuntime.Load must come before any other CefRuntime call.");
        }
    }

    public sealed class CefMainArgs
    {
        public CefMainArgs(string[] args)
        {
            Args = args ?? new string[0];
        }

        internal string[] Args { get; }
    }

    /// <summary>Browser-process settings; the stand-in starts no subprocess, so they are kept and not used.</summary>
    public sealed class CefSettings
    {
        public string BrowserSubprocessPath { get; set; }
        public bool MultiThreadedMessageLoop { get; set; }
        public bool WindowlessRenderingEnabled { get; set; }
    }

    public abstract class CefApp
    {
        protected internal virtual void OnBeforeCommandLineProcessing(string processType, CefCommandLine commandLine)
        {
        }
    }

    public sealed class CefCommandLine
    {
        private readonly List<string> _argv;

        internal CefCommandLine(string[] args)
        {
            _argv = new List<string>(args);
        }

        public void AppendSwitch(string name)
        {
            _argv.Add("--" + name);
        }

        public void AppendSwitch(string name, string value)
        {
            _argv.Add("--" + name + "=" + value);
        }
    }

    public abstract class CefRenderProcessHandler
    {
    }
}
