using System;
using System.Collections.Generic;
using System.Threading;

namespace SettingsData
{
    /// <summary>
    /// Runs queued work one item at a time on its own background thread; Dispose lets the work
    /// already queued finish and ends the thread.
    /// </summary>
    public class ProducerConsumerQueue : IDisposable
    {
        private readonly object locker = new object();
        private readonly Queue<Action> tasks = new Queue<Action>();
        private Thread worker;

        public void Enqueue(Action task)
        {
            lock (locker)
            {
                // The thread starts on the first Enqueue. If nothing was ever queued, Dispose has
                // no thread to stop.
                if (worker == null)
                {
                    worker = new Thread(Work);
                    worker.IsBackground = true;
                    worker.Start();
                }
                tasks.Enqueue(task);
                // Pulsing while holding the lock wakes the worker waiting in Work.
                Monitor.Pulse(locker);
            }
        }

        public void Dispose()
        {
            Thread running;
            lock (locker)
            {
                running = worker;
                if (running != null)
                {
                    // Null is the stop marker. Queued behind the work already waiting, it lets
                    // that work run first. A null passed to Enqueue stops the worker the same way.
                    tasks.Enqueue(null);
                    Monitor.Pulse(locker);
                }
            }
            // Join runs outside the lock, because the worker must take the lock to reach the
            // marker.
            if (running != null)
                running.Join();
        }

        private void Work()
        {
            while (true)
            {
                Action task;
                lock (locker)
                {
                    // Waiting in a loop rechecks the count after every wake-up.
                    while (tasks.Count == 0)
                        Monitor.Wait(locker);
                    task = tasks.Dequeue();
                }
                if (task == null)
                    return;
                // Each task runs outside the lock so Enqueue is not blocked. An exception from a
                // task is not caught here and ends the thread.
                task();
            }
        }
    }
}
