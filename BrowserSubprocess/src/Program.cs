/*
 * Loads the CEF runtime and hands the process to CEF, which runs whatever subprocess role the
 * command line names, using MyCefApp to add fixed-scale and cache-disabling switches first.
 */
using System;
using Xilium.CefGlue;

namespace BrowserSubprocess
{
    internal class MyCefApp : CefApp
    {
        protected override void OnBeforeCommandLineProcessing(
            string processType,
            CefCommandLine commandLine)
        {
            // The switches are appended whatever processType is, so each process started with this
            // app gets the same scale factor and cache settings.
            commandLine.AppendSwitch("high-dpi-support", "1");
            commandLine.AppendSwitch("force-device-scale-factor", "1");
            commandLine.AppendSwitch("disable-application-cache");
            commandLine.AppendSwitch("disable-cache");
            commandLine.AppendSwitch("disable-gpu-program-cache");
            commandLine.AppendSwitch("disable-gpu-shader-disk-cache");
            base.OnBeforeCommandLineProcessing(processType, commandLine);
        }
    }

    internal class MyCefRenderProcessHandler : CefRenderProcessHandler
    {
    }

    static class Program
    {
        static void Main(string[] args)
        {
            CefRuntime.Load();
            CefRuntime.EnableHighDpiSupport();
            var mainArgs = new CefMainArgs(args);
            CefApp app = new MyCefApp();
            int code = CefRuntime.ExecuteProcess(mainArgs, app, IntPtr.Zero);

            // ExecuteProcess returns -1 when the command line names no subprocess type; any other
            // value is a finished subprocess's exit code, so Main returns without calling
            // Shutdown.
            if (code != -1)
                return;
            CefRuntime.Shutdown();
        }
    }
}
