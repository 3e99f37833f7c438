/*
 * Scope helpers for using blocks. CultureChange sets the current thread's culture in its
 * constructor and puts the earlier culture back on Dispose. TimeWatcher records a start time when
 * created and logs the elapsed seconds through Serilog on Dispose.
 */
namespace DormeRia.Framework.Common.Utils
{
    using System;
    using System.Diagnostics;
    using System.Globalization;
    using System.Threading;
    using System.Xml.Schema;
    using System.Xml.Serialization;
    using DormeRia.Framework.Common.Usings;
    using Serilog;

    /// <summary> Temporarily changes the culture of the current thread. </summary>
    public class CultureChange : IDisposable
    {
        public CultureChange(string culture)
        {
            // The earlier culture is saved before the switch so that Dispose can restore it; only
            // CurrentCulture changes, not CurrentUICulture.
            PreviousCulture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo(culture);
        }

        public CultureInfo PreviousCulture { get; set; }

        public void Dispose()
        {
            if (PreviousCulture != null)
            {
                Thread.CurrentThread.CurrentCulture = PreviousCulture;
            }
        }
    }

    /// <summary>   Automated timer. </summary>
    public sealed class TimeWatcher : IDisposable
    {
        private readonly int _maxSecondsWarning;
        private readonly string _message;
        private readonly DateTime _started;
         
        /// <summary>
        /// A limit of -1 means no limit, so Dispose always logs at debug level.
        /// </summary>
        public TimeWatcher(string message, params object[] args) : this(-1, message, args) { }
        public TimeWatcher(int maxSecondsWarning, string message, params object[] args)
        {
            _maxSecondsWarning = maxSecondsWarning;
            // The message is formatted once here, so it shows the argument values at the start of
            // the timed operation.
            _message = string.Format(message, args);
            _started = DateTime.Now;
        }

        public void Dispose()
        {
            var timeSpan = CalculateTimeSpan();

            // Only a time strictly over the limit warns: with a limit of 5, 7.2s logs a warning
            // and 5.0s logs at debug level.
            if (_maxSecondsWarning != -1 && timeSpan.TotalSeconds > _maxSecondsWarning)
            {
                Log.Warning(string.Format("Time of Operation '{0}' exceeded time limit ({1}s): {2}s", _message,
                    _maxSecondsWarning, timeSpan.TotalSeconds));
            }
            else
            {
                Log.Debug(string.Format("Time of Operation '{0}': {1}s", _message, timeSpan.TotalSeconds));
            }
        }

        public TimeSpan CalculateTimeSpan()
        {
            return DateTime.Now.Subtract(_started);
        }
    }
}
