/*
 * Runs a delegate on a WinForms control's UI thread. When called from another thread, it marshals
 * a call back to itself with Invoke, which waits, or BeginInvoke, which returns at once. On the UI
 * thread it runs the delegate directly. The one-argument overload always waits.
 */
using System;
using System.Windows.Forms;

namespace DormeRia.PowerBI.Addins.Helpers
{
    public static class SafeInvokeExtension
    {
        public static void SafeInvoke(this Control uiElement, Action updater, bool forceSynchronous)
        {
            // Without a handle, or after disposal, the action is dropped silently, because Invoke
            // would throw in those states. The re-entrant call repeats this check on the UI
            // thread.
            if (uiElement.IsHandleCreated == false || uiElement.IsDisposed)
                return;

            if (uiElement.InvokeRequired)
            {
                if (forceSynchronous)
                {
                    uiElement.Invoke((Action)delegate { SafeInvoke(uiElement, updater, forceSynchronous); });
                }
                else
                {
                    uiElement.BeginInvoke((Action)delegate { SafeInvoke(uiElement, updater, forceSynchronous); });
                }
            }
            else
            {
                updater();
            }
        }
        public static void SafeInvoke(this Control uiElement, Action updater)
        {
            uiElement.SafeInvoke(updater, true);
        }
    }
}
