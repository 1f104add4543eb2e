// Stand-in for the Silverlight runtime's UI thread: one queue of work, which is also the
// synchronization context that WebClient posts its completed events to.
using System.Collections.Generic;
using System.Threading;

namespace System.Windows.Threading
{
    public class Dispatcher : SynchronizationContext
    {
        private readonly Queue<Action> queue = new Queue<Action>();
        private int operations;

        public void BeginInvoke(Action a)
        {
            lock (queue)
            {
                queue.Enqueue(a);
                Monitor.Pulse(queue);
            }
        }

        public override void Post(SendOrPostCallback d, object state)
        {
            BeginInvoke(() => d(state));
        }

        public override void OperationStarted()
        {
            lock (queue)
            {
                operations++;
            }
        }

        public override void OperationCompleted()
        {
            lock (queue)
            {
                operations--;
                Monitor.Pulse(queue);
            }
        }

        // Runs the queue until it is empty and no operation runs; an exception that no
        // UnhandledException handler handles goes on up.
        public void Run()
        {
            SynchronizationContext previous = Current;
            SetSynchronizationContext(this);
            try
            {
                while (true)
                {
                    Action work;
                    lock (queue)
                    {
                        while (queue.Count == 0 && operations > 0) Monitor.Wait(queue);
                        if (queue.Count == 0) return;
                        work = queue.Dequeue();
                    }
                    try
                    {
                        work();
                    }
                    catch (Exception e)
                    {
                        if (!Application.Current.Handle(e)) throw;
                    }
                }
            }
            finally
            {
                SetSynchronizationContext(previous);
            }
        }
    }
}
