/*
 * Runs a caller's work handler on a BackgroundWorker behind a modal progress dialog, which can
 * also show a task list and a live render preview with a snapshot button. StartAsyncWork builds
 * the form, attaches the handler, sets the layout and calls StartWork, which starts the worker and
 * blocks in ShowDialog until the form closes. The worker reports through the static ReportProgress
 * helpers, and Worker_ProgressChanged reads the UserState as a plain string, an append text or a
 * styled text. Completion stores the error or result in WorkerResult and may close the form. The
 * static PercentProgress is shared by every caller, and Current points at the form only while its
 * dialog is open.
 */
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Metro;
using DormeRia.PowerBI.Addins.AddInBase.Extensions;
using DormeRia.PowerBI.Addins.AddInBase.Managers;
using DormeRia.PowerBI.Addins.AddInBase.UI.Forms;
using DormeRia.PowerBI.Models;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using DormeRia.PowerBI.Addins.Properties;

namespace DormeRia.PowerBI.Addins.AddInBase.UI.Forms
{
    public partial class AsyncWorkForm : MetroForm
    {
        /// <summary>
        /// Created in the constructor, then disposed and set to null in OnFormClosed, so it cannot
        /// be used once the form has closed.
        /// </summary>
        public BackgroundWorker Worker;
        /// <summary>
        /// Title of the element whose surface was painted last, set in OnSurfacePaint.
        /// </summary>
        string _elementPreviewTitle;
        CefGlue.Offscreen.BitmapSurface _surface;
        /// <summary>
        /// One-shot flag: set by the snapshot button and cleared by the first CaptureAndContinue
        /// call that reads it.
        /// </summary>
        bool _captureAndContinue;
        /// <summary>
        /// Latest bitmap taken from the offscreen surface; OnPaint hands it to the picture box.
        /// </summary>
        System.Drawing.Bitmap _lastSurfaceBitmap;
        /// <summary>
        /// Set when a new bitmap arrives, so OnPaint swaps the picture box image only once per new
        /// frame.
        /// </summary>
        bool _surfaceIsInvalid;

        /// <summary>
        /// UserState that replaces only the part of the message after the pipe, keeping the part
        /// before it.
        /// </summary>
        public class AppendReportProgressText
        {
            public string Text { get; set; }
        }

        /// <summary>
        /// A message shown in the given colour, bold or regular; a null Text keeps the message and
        /// only recolours it.
        /// </summary>
        public class StyledReportProgressText
        {
            public string Text { get; set; }
            public bool Bold { get; set; }
            public Color Color { get; set; }
        }

        /// <summary>
        /// Filled in when the work ends. Canceled is set by the Cancel button, or by any dialog
        /// result other than OK.
        /// </summary>
        public class BackgroundWorkerResult
        {
            /// <summary>
            /// Gets or sets a value indicating if the task was canceled by user.
            /// </summary>
            public bool Canceled { get; set; }
            /// <summary>
            /// Gets or sets the task resulting error.
            /// </summary>
            public Exception Error { get; set; }
            /// <summary>
            /// Gets or sets the task resulting result.
            /// </summary>
            public object Result { get; set; }
        }
        /// <summary>
        /// Gets or sets the current AsyncWorkForm instance.
        /// Do not user this property as most of the time it get cleared
        /// right after the form is closed.
        /// </summary>
        public static AsyncWorkForm Current { get; private set; }
        public ProgressBarStyle ProgressBarStyle { get; set; }
        /// <summary>
        /// Passed to RunWorkerAsync, so the handler reads it as DoWorkEventArgs.Argument.
        /// </summary>
        public object Argument { get; set; }
        public BackgroundWorkerResult WorkerResult { get; set; }
        /// <summary>
        /// Static value shared by all forms and reset to zero when each job starts. It is the
        /// percentage sent with every ReportProgress call.
        /// </summary>
        public static int PercentProgress { get; private set; }
       
        /// <summary>
        /// Set only by StartAsyncWork, and it must be set before InitializeLayout reads it.
        /// </summary>
        public bool ShowTaskList { get; private set; }
        public bool ShowRenderPreviewPane { get; private set; }

        /// <summary>
        /// When null, the form centers on the screen instead of on its parent.
        /// </summary>
        public Form WorkParentForm { get; private set; }
        
        
        /// <summary>
        /// The callback runs first so it can detach the DoWork handler while Worker still exists.
        /// The worker is then unhooked, disposed and set to null.
        /// </summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            BeforeWorkerDispose?.Invoke(this);
            Worker.ProgressChanged -= Worker_ProgressChanged;
            Worker.RunWorkerCompleted -= Worker_RunWorkerCompleted;
          
            Worker.Dispose();
            Worker = null;

            base.OnFormClosed(e);
        }
        public AsyncWorkForm()
        {
            InitializeComponent();

            ProgressBarStyle = ProgressBarStyle.Marquee;

            Worker = new BackgroundWorker();
            // Both flags are required: BackgroundWorker throws InvalidOperationException on
            // ReportProgress or CancelAsync when the matching flag is off.
            Worker.WorkerReportsProgress = Worker.WorkerSupportsCancellation = true;
            Worker.ProgressChanged += Worker_ProgressChanged;
            Worker.RunWorkerCompleted += Worker_RunWorkerCompleted;

            WorkerResult = new BackgroundWorkerResult();
        }

        private void AsyncWorkForm_Load(object sender, EventArgs e)
        {
            if (DesignMode)
                return;

            if (WorkParentForm == null)
                CenterToScreen();
            else
                CenterToParent();
        }

        /// <summary>
        /// Sizes and shows controls according to ShowTaskList and ShowRenderPreviewPane.
        /// StartAsyncWork calls it once, after setting both. The size starts at 459x423; the height
        /// drops to 180 without a task list, and a preview pane uses the stored window size. The
        /// chosen size is scaled for DPI and used as both the minimum and the current size.
        /// </summary>
        private void InitializeLayout()
        {
            SuspendLayout();

            var factor = DPIAwareness.GetScalingFactor(Handle);
            chkAutoClose.Visible = this.ShowTaskList;
            chkAutoClose.Checked = GlobalContext.Preferences.AutoCloseInsertAfterCompletion;
            // Subscribed after Checked is assigned, so loading the stored preference does not
            // trigger a save. OnClosed removes the subscription.
            chkAutoClose.CheckedChanged += ChkAutoClose_CheckedChanged;
            btOK.Visible = this.ShowTaskList;
            lvTasks.Visible = this.ShowTaskList;

            int initialWidth = 459, initialHeight = 423;

            //Task/Progress reporting mode
            //position on centre
            if (!this.ShowTaskList)
            {
                // Centers Cancel with a DPI-scaled 5px offset, for example (459 - 96) / 2 = 181 in
                // integer division, then 181 - 5 * 1.0 = 176.
                btCancel.Left = (int)((this.Width - btCancel.Width) / 2 - (5 * factor));
                initialHeight = 180;
            }

            if (this.ShowRenderPreviewPane)
            {
                //preview render window dynamic users preffered size
                var size = GlobalContext.Preferences.InteractiveSessionWindowSize;
                // A stored size falls back to 972x580 if either side is below that. For example, a
                // stored 900x700 becomes 972x580 even though its height is larger.
                if (size.IsEmpty || size.Width < 972 || size.Height < 580)
                {
                    initialWidth = 972;
                    initialHeight = 580;
                }
                else
                {
                    initialWidth = size.Width;
                    initialHeight = size.Height;
                } 
            }
            else
            {
                FormBorderStyle = FormBorderStyle.FixedToolWindow;
            }

            var dpiSize = DPIAwareness.ConvertSizeUsingDpi(Handle, initialWidth, initialHeight);
            MinimumSize = dpiSize;
            Size =  dpiSize;

            // Stays disabled until Worker_RunWorkerCompleted enables it.
            btOK.Enabled = false;

            ProgressIndicator.Left = (int)((panelEx1.Width - ProgressIndicator.Width) / 2 - (factor * 5));

            ResumeLayout();
        }

        /// <summary>
        /// Persists only a real change, and saves the current window size along with it.
        /// </summary>
        private void ChkAutoClose_CheckedChanged(object sender, EventArgs e)
        {
            if (GlobalContext.Preferences.AutoCloseInsertAfterCompletion != chkAutoClose.Checked)
            {
                GlobalContext.Preferences.AutoCloseInsertAfterCompletion = chkAutoClose.Checked;
                GlobalContext.Preferences.InteractiveSessionWindowSize = Size;
                GlobalContext.Preferences.PersistSettings(null);
            }
        }

        private DialogResult StartWork(Form parentForm)
        {
            // The worker is started before ShowDialog, which blocks until the form closes. The
            // worker's progress and completion events are marshalled back through UIThread. A new
            // job starts its progress from zero.
            PercentProgress = 0;
            Worker.RunWorkerAsync(this.Argument);
            // Registration follows RunWorkerAsync; Worker_RunWorkerCompleted deregisters the
            // worker.
            BackgroundWorkerManager.Register(Worker, null);
            return ShowDialog(parentForm);
        }

        /// <summary>
        /// The userdata is the key for UpdateTaskStatus and ActivateManualCapture. Tag is compared
        /// as object with ==, which is reference equality, so callers must pass the same instance,
        /// not an equal value or a boxed copy.
        /// </summary>
        internal void AddTask(object userdata, string taskTitle, string taskStatus)
        {
            this.UIThread(() =>
            {
                ListViewItem lvI = new ListViewItem(taskTitle);
                lvI.SubItems.Add(taskStatus);
                lvI.Tag = userdata;
                lvTasks.Items.Add(lvI);
            });
        }

        internal void UpdateTaskStatus(object userdata, string taskStatus)
        {
            this.UIThread(() =>
            {

                // Only the first matching item is updated. If nothing matches, the status is
                // dropped, but the columns are still resized.
                var item = lvTasks.Items.Cast<ListViewItem>().FirstOrDefault(k => k.Tag == userdata);
                if (item != null)
                {
                    item.SubItems[1].Text = taskStatus;
                }

                lvTasks.AutoResizeColumn(1, ColumnHeaderAutoResizeStyle.ColumnContent);
                ResizeLastColumn(lvTasks);
            });
        }

        void ResizeLastColumn(ListView lv)
        {
            // A width of -2 makes the last column fill the remaining width of the list.
            lv.Columns[lv.Columns.Count - 1].Width = -2;
        }
        private void Worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            this.UIThread(() =>
            {
                // A negative percentage changes only the message and leaves the indicator as it
                // is.
                if (e.ProgressPercentage >= 0)
                {
                    ProgressIndicator.Percentage = e.ProgressPercentage;
                }

                if (e.UserState != null)
                {
                    if (e.UserState is string)
                    {
                        // Removes anything shaped like a markup tag, non-greedily: "<b>Done</b>"
                        // becomes "Done".
                        lbMessage.Text = Regex.Replace((string)e.UserState, "<.*?>", string.Empty);
                    }
                    else if (e.UserState is AppendReportProgressText)
                    {
                        // With "Loading" shown, the split gives one part; an empty second part is
                        // added, and Text "page 2" gives "Loading | page 2". With three or more
                        // parts, the added empty part ends up at the end of the joined text.
                        var parts = lbMessage.Text.Split('|').Select(s => s.Trim()).ToList();
                        if (parts.Count != 2)
                            parts.Add("");
                        var append = (AppendReportProgressText)e.UserState;
                        parts[1] = append.Text;

                        lbMessage.Text = Regex.Replace(string.Join(" | ", parts), "<.*?>", string.Empty);
                    }
                    else if (e.UserState is StyledReportProgressText styled)
                    {
                        lbMessage.ForeColor = styled.Color;
                        lbMessage.Font = new Font(lbMessage.Font, styled.Bold ? FontStyle.Bold : FontStyle.Regular);
                        if (styled.Text != null)
                            lbMessage.Text = Regex.Replace(styled.Text, "<.*?>", string.Empty);
                    }
                }
            });
        }

        /// <summary>
        /// A run the user canceled stores nothing and skips the UI update. Result is read only when
        /// Error is null, because RunWorkerCompletedEventArgs.Result throws if the work failed.
        /// </summary>
        private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            var worker = (BackgroundWorker)sender;
            if(worker!= null)
            BackgroundWorkerManager.Deregister(worker);

            if (this.WorkerResult.Canceled)
                return;

            if (e.Error != null)
                WorkerResult.Error = e.Error;
            else
                WorkerResult.Result = e.Result;

            this.UIThread(() =>
            {
                if (GlobalContext.Preferences.AutoCloseInsertAfterCompletion != chkAutoClose.Checked)
                {
                    GlobalContext.Preferences.AutoCloseInsertAfterCompletion = chkAutoClose.Checked;
                    GlobalContext.Preferences.InteractiveSessionWindowSize = this.Size;
                    GlobalContext.Preferences.PersistSettings(null);
                }
       
                btCancel.Visible = false;
                ProgressIndicator.Percentage = 100;
                ProgressIndicator.Stop();

                btOK.Enabled = true;

                // Without a task list the form always closes. With one, it closes only when
                // auto-close is checked; otherwise the user presses OK.
                if (this.ShowTaskList && chkAutoClose.Checked || !this.ShowTaskList)
                {
                    this.DialogResult = DialogResult.OK;
                    Close();
                }
            });
        }

        private void btCancel_Click(object sender, EventArgs e)
        {
            // The flag is set before Close, so a later completion returns early and StartAsyncWork
            // reports the run as canceled.
            this.WorkerResult.Canceled = true;
            Close();
        }

        /// <summary>
        /// Asks the worker to cancel if it is still running. Exceptions here are swallowed so that
        /// base.OnClosed still runs.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            try
            {
                //Extra : make sure we cancel background work if it is pending
                if (Worker.IsBusy)
                {
                    BackgroundWorkerManager.Cancel(Worker);
                }
                ProgressIndicator.Stop();

                chkAutoClose.CheckedChanged -= ChkAutoClose_CheckedChanged;
            }
            catch { }
            base.OnClosed(e);
        }

        /// <summary>
        /// Rethrows only when ErrorHandler.HandleBackgroundError returns true; the exception then
        /// reaches RunWorkerCompletedEventArgs.Error and is stored in WorkerResult.Error. Otherwise
        /// the work completes normally with whatever Result the action set.
        /// </summary>
        public static object StartAsyncWorkWithErrorHandling(Action<BackgroundWorker, DoWorkEventArgs> action, AsyncWorkFormStartupParams startupParams)
        {
            return StartAsyncWork((workerSender, workerArgs) =>
            {
                var backgroundWorker = (BackgroundWorker)workerSender;
                try
                {
                    action?.Invoke(backgroundWorker, workerArgs);
                }
                catch (Exception err)
                {
                    if (ErrorHandler.HandleBackgroundError(err, backgroundWorker))
                        throw;
                }
            }, startupParams);
        }

        /// <summary>
        /// Runs the work in a dialog with the given title over the parent form, with the error
        /// handling of StartAsyncWorkWithErrorHandling.
        /// </summary>
        public static object RunAsync(Form parentForm, string title, Action<BackgroundWorker, DoWorkEventArgs> action)
        {
            return StartAsyncWorkWithErrorHandling(action, new AsyncWorkFormStartupParams() { ParentForm = parentForm, Title = title });
        }

        public static object StartAsyncWork(DoWorkEventHandler doWorkHandler, AsyncWorkFormStartupParams startupParams)
        {
            if (doWorkHandler == null)
                throw new ArgumentNullException(nameof(doWorkHandler));
            // A title is required, and a missing one is reported as a null "title" argument.
            if (String.IsNullOrEmpty(startupParams.Title))
                throw new ArgumentNullException("title");

            AsyncWorkForm.BackgroundWorkerResult workerResult = null;
            using (var asyncForm = new AsyncWorkForm())
            {
                Current = asyncForm;

                asyncForm.Worker.DoWork += doWorkHandler;
                asyncForm.ProgressBarStyle = startupParams.ProgressBarStyle;
                asyncForm.Text = startupParams.Title;
                asyncForm.Argument = startupParams.Arg;
                asyncForm.btCancel.Enabled = startupParams.EnableCancel;

                asyncForm.ProgressIndicator.ShowPercentage = !startupParams.HidePercentage;
                asyncForm.lbMessage.Text = startupParams.Message;
                asyncForm.ShowTaskList = startupParams.ShowTaskList;
                asyncForm.ShowRenderPreviewPane = startupParams.ShowCaptureLivePreview;
                asyncForm.WorkParentForm = startupParams.ParentForm;
                asyncForm.InitializeLayout();

                // Detaches the caller's handler from the worker in OnFormClosed, just before the
                // worker is disposed.
                asyncForm.BeforeWorkerDispose = f =>
                {
                    f.Worker.DoWork -= doWorkHandler;
                };

                // Blocks until the dialog closes. The worker runs while it is open.
                DialogResult result = asyncForm.StartWork(startupParams.ParentForm);

                Current = null;

                //Extra: you can cancel the work by closing the window from the [X] button
                if (result != DialogResult.OK)
                    asyncForm.WorkerResult.Canceled = true;

                workerResult = asyncForm.WorkerResult;

                asyncForm.WorkParentForm = null;
                asyncForm.BeforeWorkerDispose = null;
            }

            // Runs after the form is disposed. The value returned is null when the run was
            // canceled, failed, or set no result.
            startupParams?.OnWorkerCompleted?.Invoke(workerResult);

            return workerResult.Result;
        }

        /// <summary>
        /// The message is a format string, so literal braces must be doubled; "{0}" with no args
        /// throws FormatException.
        /// </summary>
        public static void ReportProgress(BackgroundWorker worker, string message, params object[] args)
        {
            if (worker == null)
                return;

            //we keep the previous progress value and report the message
            worker.ReportProgress(PercentProgress, string.Format(message, args));
        }

        /// <summary>
        /// The result is truncated: total 3 gives 33 for step 1 and 66 for step 2, and total 0
        /// gives 0. A step larger than total goes past 100, so 5 of 4 gives 125.
        /// </summary>
        public static int CalcStepProgressIncrement(int total, int step = 1)
        {
            int percent;
            if (total <= 0)
            {
                percent = 0;
            }
            else
            {
                percent = (int)(((double)step / total) * 100.0);
            }
            return percent;
        }

        /// <summary>
        /// Adds only positive increments, with no upper limit.
        /// </summary>
        internal static void IncStepProgress(int stepInc)
        {
            if (stepInc > 0)
            {
                PercentProgress += stepInc;
            }
        }

        /// <summary>
        /// Negative arguments leave PercentProgress unchanged.
        /// </summary>
        public static void SetStepProgress(int step, int total)
        {
            if (step >= 0 && total >= 0)
            {
                PercentProgress = CalcStepProgressIncrement(total, step);
            }
        }

        /// <summary>
        /// An empty message throws. A negative step or total keeps the previous percentage and
        /// reports only the formatted message.
        /// </summary>
        public static void ReportProgress(BackgroundWorker worker, int step, int total, string message, params object[] args)
        {
            if (worker == null)
                return;

            if (String.IsNullOrEmpty(message))
                throw new ArgumentNullException(nameof(message));

            if (step >= 0 && total >= 0)
            {
                SetStepProgress(step, total);
            }

            //we keep the previous progress value and report the message
            worker.ReportProgress(PercentProgress, String.Format(message, args));
        }

        /// <summary>
        /// Moves the progress like the overload above; the message, which may be null to move the
        /// progress only, is shown in the given colour and weight and is not a format string.
        /// </summary>
        public static void ReportProgress(BackgroundWorker worker, int step, int total, string message, bool bold, Color color)
        {
            if (worker == null)
                return;

            if (step >= 0 && total >= 0)
            {
                SetStepProgress(step, total);
            }

            worker.ReportProgress(PercentProgress, new StyledReportProgressText() { Text = message, Bold = bold, Color = color });
        }

        /// <summary>
        /// Ignores any browser that is not an offscreen CefGlue browser. It takes the surface
        /// bitmap and invalidates the form so that OnPaint shows it.
        /// </summary>
        internal void OnSurfacePaint(object browser, IPbiRenderableElement element)
        {
            var webBrowser = browser as CefGlue.Offscreen.CefWebBrowserOffscreen;
            if (webBrowser == null)
                return;

            _elementPreviewTitle = element.GetTitle();

            _surface = webBrowser.Surface;

            _lastSurfaceBitmap = _surface?.GetBitmap();

            _surfaceIsInvalid = true;
            Invalidate();
        }

        /// <summary>
        /// The new bitmap is set before the old image is disposed, so the picture box never holds a
        /// disposed image. With a null bitmap, the flag is cleared and the old image is kept.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            if (_surfaceIsInvalid)
            {
                _surfaceIsInvalid = false;
                Bitmap backBuffer = _lastSurfaceBitmap;
                if (backBuffer != null)
                {
                    var old = pbiVisualSnapshot.Image;
                    pbiVisualSnapshot.Image = backBuffer;
                    old?.Dispose();
                }
            }
        }
        /// <summary>
        /// Test-and-clear: after one button click, the first call returns true and any later call
        /// returns false until the next click.
        /// </summary>
        internal bool CaptureAndContinue()
        {
            if (_captureAndContinue)
            {
                _captureAndContinue = false;
                return true;
            }

            return false;
        }

        private void btTakeSnapshot_Click(object sender, EventArgs e)
        {
            _captureAndContinue = true;
            // Disabled until ActivateManualCapture enables it again, so each enable allows a
            // single capture request.
            btTakeSnapshot.Enabled = false;
        }

        private void AsyncWorkForm_Resize(object sender, EventArgs e)
        {
            var factor = DPIAwareness.GetScalingFactor(Handle);
           
            // Keeps the snapshot button centered in the toolbar, with the same DPI-scaled offset
            // used for Cancel.
            btTakeSnapshot.Left = (int)((toolbarPanel.Width - btTakeSnapshot.Width) / 2 - (5 * factor));
        }

        /// <summary>
        /// Enables the snapshot button, selects the task whose Tag is the same instance as
        /// userdata, and pauses the indicator. Application.DoEvents then processes pending window
        /// messages.
        /// </summary>
        internal void ActivateManualCapture(IPbiRenderableElement userdata)
        {
            this.UIThread(() =>
            {
                btTakeSnapshot.Enabled = true;

                var item = lvTasks.Items.Cast<ListViewItem>().FirstOrDefault(k => k.Tag == userdata);
                if (item != null)
                {
                    if (!item.Selected) item.Selected = true;
                }

                ProgressIndicator.Pause();
                Application.DoEvents();

            });
        }

    }
}
