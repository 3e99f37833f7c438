using System;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using DormeRia.Framework.Common.Exceptions;
using DormeRia.PowerBI.Addins.AddInBase.Exceptions;
using DormeRia.PowerBI.Addins.AddInBase.Helpers;
using DormeRia.PowerBI.Addins.AddInBase.UI.Forms;
using DormeRia.PowerBI.Addins.Helpers;
using Serilog;

namespace DormeRia.PowerBI.Addins.AddInBase
{
    /// <summary>
    /// Logs and shows the errors of background work and of the add-in's threads.
    /// </summary>
    internal static class ErrorHandler
    {
        static int _threadingErrorHandlingSet;

        /// <summary>
        /// A cancel is only logged; any other error is logged and shown in the error dialog. The
        /// error is handled here, so the result (rethrow) is always false.
        /// </summary>
        public static bool HandleBackgroundError(Exception ex, BackgroundWorker worker)
        {
            if (ex is CancelException)
            {
                Log.Debug("Background work cancelled");
                return false;
            }

            Log.Error(ex, "Background work failed");
            ShowError(ex);
            return false;
        }

        /// <summary>
        /// Hooks the UI thread, app domain and unobserved task errors once per process.
        /// </summary>
        public static void EnsureThreadingErrorHandling()
        {
            if (Interlocked.Exchange(ref _threadingErrorHandlingSet, 1) == 1)
            {
                return;
            }

            Application.ThreadException += (sender, e) =>
            {
                Log.Error(e.Exception, "Unhandled UI thread error");
                ShowError(e.Exception);
            };

            AppDomain.CurrentDomain.UnhandledException += (sender, e) =>
            {
                Log.Fatal(e.ExceptionObject as Exception, "Unhandled error");
            };

            TaskScheduler.UnobservedTaskException += (sender, e) =>
            {
                Log.Error(e.Exception, "Unobserved task error");
                e.SetObserved();
            };
        }

        /// <summary>
        /// A UserException shows its message only; other errors show the message and details.
        /// While a work dialog is open the error is shown on its UI thread.
        /// </summary>
        static void ShowError(Exception ex)
        {
            Action show = () =>
            {
                if (ex is UserException)
                    UiMessageHelper.ShowWarning(ex.Message);
                else
                    UiMessageHelper.ShowError(ex);
            };

            var form = AsyncWorkForm.Current;
            if (form != null && form.IsHandleCreated)
                form.SafeInvoke(show);
            else
                show();
        }
    }
}
