// Stand-in for the Android main looper: the app's one UI thread. It runs posted work, async continuations
// (through its SynchronizationContext) and due timers one at a time, in the order they arrive.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace StandIn.Phone
{
    public sealed class UiThread : IDisposable
    {
        [ThreadStatic]
        private static UiThread _current;

        private readonly Queue<Action> _queue = new Queue<Action>();
        private readonly HashSet<Timer> _timers = new HashSet<Timer>();
        private readonly Thread _thread;
        private bool _running;
        private bool _stopped;

        /// <summary>The UI thread the calling code runs on, or null off it.</summary>
        public static UiThread Current => _current;

        /// <summary>Raised on the UI thread with what a piece of work threw (on Android the app would crash).</summary>
        public event Action<Exception> Crashed;

        /// <summary>Starts the thread with the culture of the creating thread (the device's language).</summary>
        public UiThread()
        {
            var culture = CultureInfo.CurrentCulture;
            var uiCulture = CultureInfo.CurrentUICulture;
            _thread = new Thread(() =>
            {
                _current = this;
                CultureInfo.CurrentCulture = culture;
                CultureInfo.CurrentUICulture = uiCulture;
                SynchronizationContext.SetSynchronizationContext(new UiSynchronizationContext(this));
                Loop();
            }) { IsBackground = true, Name = "UI thread" };
            _thread.Start();
        }

        public bool IsCurrent => Thread.CurrentThread == _thread;

        public void Post(Action action)
        {
            lock (_queue)
            {
                if (_stopped)
                    return;
                _queue.Enqueue(action);
                Monitor.PulseAll(_queue);
            }
        }

        /// <summary>Runs the function on the UI thread and hands back its result (or rethrows what it threw).</summary>
        public T Invoke<T>(Func<T> function, TimeSpan timeout)
        {
            if (IsCurrent)
                return function();
            T result = default;
            ExceptionDispatchInfo error = null;
            using (var done = new ManualResetEventSlim())
            {
                Post(() =>
                {
                    try { result = function(); }
                    catch (Exception ex) { error = ExceptionDispatchInfo.Capture(ex); }
                    finally { done.Set(); }
                });
                if (!done.Wait(timeout))
                    throw new TimeoutException("The UI thread did not answer within " + timeout + ": it is blocked.");
            }
            error?.Throw();
            return result;
        }

        public void Invoke(Action action, TimeSpan timeout) => Invoke(() => { action(); return true; }, timeout);

        /// <summary>Waits until no work is queued or running (due timers and finished awaits queue work).</summary>
        public bool WaitIdle(TimeSpan timeout)
        {
            var end = DateTime.UtcNow + timeout;
            lock (_queue)
            {
                while (_queue.Count > 0 || _running)
                {
                    var left = end - DateTime.UtcNow;
                    if (left <= TimeSpan.Zero || !Monitor.Wait(_queue, left))
                        return false;
                }
                return true;
            }
        }

        /// <summary>Runs the callback on this thread after each interval for as long as it returns true.</summary>
        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => Post(() =>
            {
                if (callback())
                    timer.Change(interval, Timeout.InfiniteTimeSpan);
                else
                    Forget(timer);
            }));
            lock (_timers)
                _timers.Add(timer);
            timer.Change(interval, Timeout.InfiniteTimeSpan);
        }

        private void Forget(Timer timer)
        {
            lock (_timers)
                _timers.Remove(timer);
            timer.Dispose();
        }

        private void Loop()
        {
            while (true)
            {
                Action action;
                lock (_queue)
                {
                    _running = false;
                    Monitor.PulseAll(_queue);
                    while (_queue.Count == 0 && !_stopped)
                        Monitor.Wait(_queue);
                    if (_stopped)
                        return;
                    action = _queue.Dequeue();
                    _running = true;
                }
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    Crashed?.Invoke(ex);
                }
            }
        }

        public void Dispose()
        {
            lock (_timers)
            {
                foreach (var timer in _timers)
                    timer.Dispose();
                _timers.Clear();
            }
            lock (_queue)
            {
                _stopped = true;
                _queue.Clear();
                Monitor.PulseAll(_queue);
            }
        }

        private sealed class UiSynchronizationContext : SynchronizationContext
        {
            private readonly UiThread _thread;

            public UiSynchronizationContext(UiThread thread) { _thread = thread; }

            public override void Post(SendOrPostCallback d, object state) => _thread.Post(() => d(state));

            public override void Send(SendOrPostCallback d, object state) => _thread.Invoke(() => d(state), Timeout.InfiniteTimeSpan);

            public override SynchronizationContext CreateCopy() => this;
        }
    }
}
