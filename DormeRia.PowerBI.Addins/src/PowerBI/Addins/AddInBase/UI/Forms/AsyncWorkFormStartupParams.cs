/*
 * Carries the settings for starting an AsyncWorkForm. The constructor defaults to a cancellable
 * run with a Marquee progress bar, and every other option starts at its type default (null or
 * false).
 */
using System;
using System.Windows.Forms;

namespace DormeRia.PowerBI.Addins.AddInBase.UI.Forms
{
    public class AsyncWorkFormStartupParams
    {
        public AsyncWorkFormStartupParams()
        {
            EnableCancel = true;

            ProgressBarStyle = ProgressBarStyle.Marquee;
        }

        public string Title { get; set; }

        public bool EnableCancel { get; set; }

        public bool HidePercentage { get; set; }

        public object Arg { get; set; }

        public ProgressBarStyle ProgressBarStyle { get; set; }

        public Form ParentForm { get; set; }
        /// <summary>
        /// Callback that takes the worker's result once the work completes.
        /// </summary>
        public Action<AsyncWorkForm.BackgroundWorkerResult> OnWorkerCompleted { get; set; }

        public string Message { get; set; }

        public bool ShowTaskList { get; set; }

        public bool ShowCaptureLivePreview { get; set; }
    }
}
