/*
 * Tracks running BackgroundWorker instances and the operations each one may need to abort, in two
 * static dictionaries guarded by one lock. ExecuteBackgroundWork registers the worker, runs the
 * work and deregisters it in a finally block. While the work runs, code can attach database
 * commands, web requests, web clients or token sources with RegisterCancelable. Cancel asks the
 * worker to stop, then cancels and forgets every attached object. CheckCancel turns a pending
 * cancellation into a CancelException that ExecuteBackgroundWork catches, and
 * FinalizePendingWorkers waits on a progress form until other registered workers are gone or a
 * timeout passes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Net;
using System.Threading;
using DormeRia.PowerBI.Addins.AddInBase.Exceptions;
using DormeRia.PowerBI.Addins.AddInBase.Helpers;
using DormeRia.PowerBI.Addins.AddInBase.UI.Forms;
using Serilog;

namespace DormeRia.PowerBI.Addins.AddInBase.Extensions
{
    /// <summary>
    /// Assign a background worker to an operation, allows to cancel any IDbCommand object by calling Cancel method in IDbComand or using RegisterCancelable method
    /// </summary>
    public static class BackgroundWorkerManager
    {
        //===========================================
        // Static access
        //===========================================
        static readonly Dictionary<BackgroundWorker, string> PendingWorkers = new Dictionary<BackgroundWorker, string>();

        /// <summary>
        /// Objects that Cancel will abort for each worker; an entry is created on the first
        /// RegisterCancelable and dropped by Deregister or Cancel.
        /// </summary>
        static readonly Dictionary<BackgroundWorker, List<object>> WorkersCancelables = new Dictionary<BackgroundWorker, List<object>>();

        /// <summary>
        /// Guards both dictionaries; each method that changes them holds it, directly or through
        /// its caller.
        /// </summary>
        static readonly object Locker = new object();

        /// <summary>
        /// Call this at checkpoints inside work: a pending cancellation surfaces as a
        /// CancelException, and a null worker is ignored.
        /// </summary>
        public static void CheckCancel(this BackgroundWorker worker)
        {
            if (worker != null && worker.CancellationPending)
            {
                throw new CancelException();
            }
        }

        public static bool IsCancelationPending(this BackgroundWorker worker)
        {
            return worker?.CancellationPending == true;
        }

        /// <summary>
        /// Work runs between Register and the finally-block Deregister, so the worker counts as
        /// pending exactly while the work executes, even if it throws.
        /// </summary>
        public static void ExecuteBackgroundWork(this BackgroundWorker worker, DoWorkEventArgs workArgs, Action work)
        {
            if (worker == null) { throw new ArgumentNullException("worker"); }

            try
            {
                worker.Register();
                work();
            }
            catch (Exception ex)
            {
                // The exception is rethrown only when the error handler returns true; otherwise it
                // is swallowed here, and if the worker was asked to stop the result is marked
                // cancelled.
                if (ErrorHandler.HandleBackgroundError(ex, worker))
                {
                    throw;
                }

                if (worker.CancellationPending)
                {
                    workArgs.Cancel = true;
                }
            }
            finally
            {
                worker.Deregister();
            }
        }

        public static void Register(this BackgroundWorker worker, string name = null)
        {
            if (worker == null) { throw new ArgumentNullException("worker"); }

            lock (Locker)
            {
                name = string.Format("{0}_{1}", name, Guid.NewGuid().ToString("N"));
                // Dictionary.Add throws ArgumentException if this worker is already registered, so
                // a worker must be deregistered before it registers again. The name gets a GUID
                // suffix, e.g. a null name becomes an underscore followed by 32 hex digits.
                PendingWorkers.Add(worker, name);
            }
        }

        /// <summary>
        /// Removes the worker and its cancelables if present; for an unknown worker the call does
        /// nothing.
        /// </summary>
        public static void Deregister(this BackgroundWorker worker)
        {
            if (worker == null) { throw new ArgumentNullException("worker"); }

            lock (Locker)
            {
                if (PendingWorkers.ContainsKey(worker))
                {
                    PendingWorkers.Remove(worker);
                }

                if (WorkersCancelables.ContainsKey(worker))
                {
                    WorkersCancelables.Remove(worker);
                }
            }
        }

        public static void RegisterCancelable(this BackgroundWorker worker, object cancelable)
        {
            // A null cancelable throws, while a null worker makes the call a no-op.
            if (cancelable == null) { throw new ArgumentNullException("cancelable"); }

            //Skip if no worker
            if (worker == null)
            {
                return;
            }

            // Only the four types that CancelCancelable handles are accepted; any other type
            // throws ApplicationException before anything is stored.
            if (!IsValidCancelable(cancelable))
            {
                throw new ApplicationException(string.Format("Cancelable type: '{0}' not suported.", cancelable.GetType().Name));
            }

            lock (Locker)
            {
                List<object> cancelables;
                if (WorkersCancelables.ContainsKey(worker))
                {
                    cancelables = WorkersCancelables[worker];
                }
                else
                {
                    cancelables = new List<object>();
                    WorkersCancelables.Add(worker, cancelables);
                }

                if (!cancelables.Contains(cancelable))
                {
                    cancelables.Add(cancelable);
                }
            }
        }

        public static void RemoveCancelable(this BackgroundWorker worker, object cancelable)
        {
            if (cancelable == null) { throw new ArgumentNullException("cancelable"); }

            //Skip if no worker
            if (worker == null)
            {
                return;
            }

            try
            {
                lock (Locker)
                {
                    if (WorkersCancelables.ContainsKey(worker))
                    {
                        WorkersCancelables[worker].Remove(cancelable);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Error removing worker Cancelable");
            }
        }

        /// <summary>
        /// Holding the lock while cancelling keeps the cancelable list from changing under the loop
        /// in CancelCancelables.
        /// </summary>
        public static void Cancel(this BackgroundWorker worker)
        {
            if (worker == null) { throw new ArgumentNullException("worker"); }

            lock (Locker)
            {
                worker.CancelAsync();

                worker.CancelCancelables();
            }
        }

        public static void FinalizePendingWorkers()
        {
            if (HasPendingWorkers())
            {
                Log.Warning("Finalizing Pending Workers");

                // The wait runs as a background job on AsyncWorkForm under a progress title, and
                // starts only if some worker is registered.
                AsyncWorkForm.StartAsyncWork(BG_FinalizePendingWorkers, new AsyncWorkFormStartupParams() {Title = "Please wait for pending workers"});
            }
        }

        /// <summary>
        /// Without exceptWorker, returns true when any worker is registered. With it, returns true
        /// only when exceptWorker is registered and at least one other is, e.g. exceptWorker plus
        /// two others gives Count 3 &gt; 1, true; exceptWorker alone gives false.
        /// </summary>
        public static bool HasPendingWorkers(BackgroundWorker exceptWorker = null)
        {
            lock (Locker)
            if (PendingWorkers != null)
            {
                if (exceptWorker == null)
                {
                    if (PendingWorkers.Count != 0)
                    {
                        return true;
                    }
                }
                else
                {
                    if (PendingWorkers.ContainsKey(exceptWorker))
                    {
                        if (PendingWorkers.Count > 1)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        private static void BG_FinalizePendingWorkers(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = (BackgroundWorker)sender;

            Stopwatch timer = new Stopwatch();
            timer.Start();

            // Loops while workers other than this one remain, checking for cancellation before and
            // after each two-second sleep.
            while (HasPendingWorkers(worker))
            {
                worker.CheckCancel();

                // Subtracts this finalizing worker itself, e.g. three entries report "Pending 2
                // workers...".
                var count = PendingWorkers.Count - 1;

                AsyncWorkForm.ReportProgress(worker, "Pending {0} workers...", count);

                Thread.Sleep(2000);

                worker.CheckCancel();

                // Gives up after 180 seconds, about 90 polls of two seconds, and logs how many
                // workers were still pending.
                if (timer.Elapsed.TotalSeconds > 180)
                {
                    Log.Error(string.Format("Timeout finalizing PendingWorkers, workers: '{0}'", count));

                    break;
                }
            }

            timer.Stop();
        }

        /// <summary>
        /// Called only from Cancel, which already holds Locker. Each object is cancelled on its
        /// own, so one failure is logged and the rest still run.
        /// </summary>
        private static void CancelCancelables(this BackgroundWorker worker)
        {
            if (!WorkersCancelables.ContainsKey(worker))
            {
                //No Cancelables
                return;
            }

            List<object> cancelables = WorkersCancelables[worker];

            foreach (object c in cancelables)
            {
                try
                {
                    CancelCancelable(c);
                }
                catch (Exception ex)
                {
                    Log.Error(ex, string.Format("Error cancelling: {0}.", c));
                }
            }

            // Clearing the list and removing the entry means a second Cancel finds nothing left to
            // abort.
            cancelables.Clear();
            WorkersCancelables.Remove(worker);
        }

        private static bool IsValidCancelable(object cancelable)
        {
            if (cancelable is IDbCommand || cancelable is HttpWebRequest || cancelable is WebClient || cancelable is CancellationTokenSource)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Each supported type is stopped through its own API: Cancel on commands and token
        /// sources, Abort on HttpWebRequest, CancelAsync on WebClient.
        /// </summary>
        private static void CancelCancelable(object cancelable)
        {
            Log.Debug(string.Format("Cancelling {0}", cancelable));

            if (cancelable is IDbCommand)
            {
                ((IDbCommand)cancelable).Cancel();
            }
            else if (cancelable is HttpWebRequest)
            {
                ((HttpWebRequest)cancelable).Abort();
            }
            else if (cancelable is WebClient)
            {
                ((WebClient)cancelable).CancelAsync();
            }
            else if (cancelable is CancellationTokenSource)
            {
                ((CancellationTokenSource)cancelable).Cancel();
            }
            Log.Debug(string.Format("Cancelled {0}", cancelable));
        }
    }
}
