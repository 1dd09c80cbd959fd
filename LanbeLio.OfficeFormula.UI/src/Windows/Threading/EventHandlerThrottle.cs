/*
 * Debounces arguments: they queue up and are handed over as one batch once none has arrived for
 * timespanMs milliseconds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Threading;

namespace LanbeLio.OfficeFormula.UI.Windows.Threading
{
    public class EventHandlerThrottle<TArgument>
    {
        private Action<Queue<TArgument>> _callback;
        private Queue<TArgument> _arguments;
        private int _timespanMs;
        private DispatcherTimer _timer;

        public EventHandlerThrottle(int timespanMs, Action<Queue<TArgument>> callback)
        {
            _timespanMs = timespanMs;
            _arguments = new Queue<TArgument>();
            _callback = callback;
        }

        public void AddArgument(TArgument arg)
        {
            RenewTimer();
            _arguments.Enqueue(arg);
        }

        private void OnTimerExpired(object sender, EventArgs args)
        {
            _timer.Tick -= OnTimerExpired;
            _timer.Stop();

            if (_arguments.Any())
            {
                // Swapping in a fresh queue before the callback means arguments added during the
                // callback start a new batch.
                Queue<TArgument> localArg = _arguments;
                _arguments = new Queue<TArgument>();
                _callback(localArg);
            }
        }

        private void RenewTimer()
        {
            if(_timer == null)
            {
                _timer = new DispatcherTimer();
                _timer.Interval = new TimeSpan(0, 0, 0, 0, _timespanMs);
            }

            // Restarting a running timer moves its deadline. Tick is attached only while the timer
            // is stopped, so the handler is never attached twice. With 100 ms and arguments at 0,
            // 50 and 120 ms, one callback gets all three at about 220 ms.
            if (_timer.IsEnabled)
            {
                _timer.Stop();
            }
            else
            {
                _timer.Tick += OnTimerExpired;
            }
            _timer.Start();
        }
    }
}
