/*
 * Queues work from any thread in one static queue that all instances share, and runs it one item
 * at a time, in arrival order, on the thread that calls StartScheduler.
 */
using System;
using System.Collections.Concurrent;

namespace ServerPlugins
{
    public class DeputyServer
    {
        static readonly BlockingCollection<Action> schedule = new BlockingCollection<Action>();

        internal static void Schedule(Action work)
        {
            schedule.Add(work);
        }

        public void StartScheduler()
        {
            // The loop blocks while the queue is empty and runs each action as soon as it is
            // added.
            foreach (Action work in schedule.GetConsumingEnumerable())
            {
                work();
            }
        }
    }
}
