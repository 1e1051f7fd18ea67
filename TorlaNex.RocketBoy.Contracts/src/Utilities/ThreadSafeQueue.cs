using System.Collections.Generic;

namespace TorlaNex.RocketBoy.Utilities
{
    /// <summary>
    /// A Queue whose *Safe members lock it, for handing items between threads.
    /// </summary>
    public class ThreadSafeQueue<T> : Queue<T>
    {
        public int CountSafe
        {
            get
            {
                lock (this)
                    return Count;
            }
        }

        public void EnqueueSafe(T item)
        {
            lock (this)
                Enqueue(item);
        }

        public T DequeueSafe()
        {
            lock (this)
                return Dequeue();
        }
    }
}
