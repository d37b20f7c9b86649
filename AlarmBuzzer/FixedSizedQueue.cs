/*
 * Holds only the most recent values up to Size: each Enqueue appends and then drops the oldest
 * items until the count is back within Size.
 */
using System.Collections.Concurrent;
using System.Linq;

namespace AlarmBuzzer
{
    public class FixedSizedQueue<T>
    {
        public int Size { get; private set; }
        /// <summary>
        /// A result of 1 means every kept value is equal; an empty queue gives 0.
        /// </summary>
        public int DistinctElementsCount => queue.Distinct().Count();
        public int Count => queue.Count;

        private readonly ConcurrentQueue<T> queue = new ConcurrentQueue<T>();

        public FixedSizedQueue(int size)
        {
            this.Size = size;
        }

        public void Enqueue(T obj)
        {
            queue.Enqueue(obj);
            while (queue.Count > Size)
                queue.TryDequeue(out _);
        }
    }
}
