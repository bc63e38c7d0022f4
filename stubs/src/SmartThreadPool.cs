// Stand-in for the SmartThreadPool library (Amib.Threading): a small priority thread pool that runs
// queued work items on background threads, highest priority first, with at most MaxThreads at once.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Amib.Threading
{
    public delegate object WorkItemCallback(object state);

    public enum WorkItemPriority { Lowest, BelowNormal, Normal, AboveNormal, Highest }

    // What QueueWorkItem returns; the program reads nothing from it.
    public interface IWorkItemResult { }

    public class SmartThreadPool : Internal.WorkItemsGroupBase
    {
        private readonly object _lock = new object();
        private readonly Queue<Internal.WorkItem>[] _queues = new Queue<Internal.WorkItem>[5];
        private readonly int _idleTimeout, _minThreads;
        private int _queued, _threads, _waiting, _inUse;

        public SmartThreadPool(int idleTimeout, int maxThreads, int minThreads)
        {
            if (maxThreads < 1) throw new ArgumentOutOfRangeException(nameof(maxThreads));
            _idleTimeout = Math.Max(0, idleTimeout);
            MaxThreads = maxThreads;
            // This stub starts no workers when it is built; threads start only as items are
            // queued, and minThreads only keeps idle workers alive. SmartThreadPool starts
            // minThreads workers at construction.
            _minThreads = Math.Min(Math.Max(0, minThreads), maxThreads);
            for (int i = 0; i < _queues.Length; i++) _queues[i] = new Queue<Internal.WorkItem>();
        }

        public int MaxThreads { get; }

        public int InUseThreads { get { lock (_lock) return _inUse; } }

        internal override IWorkItemResult Enqueue(WorkItemCallback callback, object state, WorkItemPriority priority)
        {
            if (callback == null) throw new ArgumentNullException(nameof(callback));
            var item = new Internal.WorkItem(callback, state);
            int level = Math.Max(0, Math.Min(_queues.Length - 1, (int)priority));
            lock (_lock)
            {
                _queues[level].Enqueue(item);
                _queued++;
                if (_queued > _waiting && _threads < MaxThreads)
                {
                    _threads++;
                    new Thread(Work) { IsBackground = true, Name = "SmartThreadPool worker" }.Start();
                }
                else Monitor.Pulse(_lock);
            }
            return item;
        }

        private void Work()
        {
            bool timedOut = false;
            while (true)
            {
                Internal.WorkItem item;
                lock (_lock)
                {
                    while ((item = Dequeue()) == null)
                    {
                        if (timedOut && _threads > _minThreads) { _threads--; return; }
                        _waiting++;
                        timedOut = !Monitor.Wait(_lock, _threads > _minThreads ? _idleTimeout : Timeout.Infinite);
                        _waiting--;
                    }
                    timedOut = false;
                    _inUse++;
                }
                try { item.Run(); }
                finally { lock (_lock) _inUse--; }
            }
        }

        private Internal.WorkItem Dequeue()
        {
            for (int i = _queues.Length - 1; i >= 0; i--)
                if (_queues[i].Count > 0) { _queued--; return _queues[i].Dequeue(); }
            return null;
        }
    }
}

namespace Amib.Threading.Internal
{
    public abstract class WorkItemsGroupBase
    {
        public IWorkItemResult QueueWorkItem(WorkItemCallback callback, WorkItemPriority priority) => Enqueue(callback, null, priority);

        public IWorkItemResult QueueWorkItem(WorkItemCallback callback, object state, WorkItemPriority priority) => Enqueue(callback, state, priority);

        internal abstract IWorkItemResult Enqueue(WorkItemCallback callback, object state, WorkItemPriority priority);
    }

    internal sealed class WorkItem : IWorkItemResult
    {
        private readonly WorkItemCallback _callback;
        private readonly object _state;

        public WorkItem(WorkItemCallback callback, object state) { _callback = callback; _state = state; }

        // A work item's exception is caught, so it does not end the worker thread.
        public void Run()
        {
            try { _callback(_state); }
            catch (Exception) { }
        }
    }
}
