using System;
using System.Threading;

namespace DormeRia.PowerBI.Addins.Helpers
{
    /// <summary>
    /// Runs an action once typing pauses: every TextChanged restarts the wait, and the action runs
    /// on a timer thread when the wait ends without another change.
    /// </summary>
    public class TypeAssistant : IDisposable
    {
        readonly Action _onIdle;
        readonly int _waitMilliseconds;
        readonly Timer _timer;

        public TypeAssistant(Action onIdle, int waitMilliseconds)
        {
            _onIdle = onIdle;
            _waitMilliseconds = waitMilliseconds;
            _timer = new Timer(state => _onIdle(), null, Timeout.Infinite, Timeout.Infinite);
        }

        public void TextChanged()
        {
            _timer.Change(_waitMilliseconds, Timeout.Infinite);
        }

        public void Dispose()
        {
            _timer.Dispose();
        }
    }
}
