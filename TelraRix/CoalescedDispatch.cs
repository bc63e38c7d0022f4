using System;
using System.Windows;
using System.Windows.Threading;

namespace TelraRix
{
    /// <summary>
    /// Runs an action once on the UI thread, at background priority, for any number of requests
    /// made before it runs; nothing runs without an application.
    /// </summary>
    internal sealed class CoalescedDispatch
    {
        private readonly Action action;
        private readonly object queueLock = new object();
        private bool queued;

        public CoalescedDispatch(Action action)
        {
            this.action = action;
        }

        public void Queue()
        {
            Application app = Application.Current;
            if (app == null)
                return;
            lock (queueLock)
            {
                if (queued)
                    return;
                queued = true;
            }
            app.Dispatcher.BeginInvoke(new Action(Run), DispatcherPriority.Background);
        }

        private void Run()
        {
            lock (queueLock)
            {
                queued = false;
            }
            if (Application.Current != null)
                action();
        }
    }
}
