/*
 * A FIFO queue guarded by one private lock object. The enqueue methods add items and PulseAll to
 * wake waiting readers. DeQueue blocks until at least one item exists and takes one, while
 * DeQueues blocks the same way and then drains everything.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace Icmp.Core
{
	//实现了可以进行线程安全操作的，可阻塞的队列
	class ThreadSafedBlockQueue<T>
	{
		private Queue<T> core = new Queue<T>();
		private Object lockItem = new Object();

		public void EnQueue(T item)
		{
			Monitor.Enter(lockItem);
			try
			{
				core.Enqueue(item);
				// PulseAll wakes every waiter, and each rechecks Count in its while loop. If
				// several readers wake for one item, only one takes it and the rest go back to
				// waiting.
				Monitor.PulseAll(lockItem);
			}
			finally
			{
				Monitor.Exit(lockItem);
			}
		}

		public void EnQueues(ICollection<T> items)
		{
			Monitor.Enter(lockItem);
			try
			{
				foreach (T i in items)
				{
					core.Enqueue(i);
				}

				Monitor.PulseAll(lockItem);
			}
			finally
			{
				Monitor.Exit(lockItem);
			}
		}

		public T DeQueue()
		{
			T t;
			Monitor.Enter(lockItem);
			try
			{
				//队列为空
				while (core.Count == 0)
					//等待有新的进队
					Monitor.Wait(lockItem);

				t = core.Dequeue();
			}
			finally
			{
				Monitor.Exit(lockItem);
			}

			return t;
		}

		public ICollection<T> DeQueues()
		{
			List<T> l = new List<T>();

			Monitor.Enter(lockItem);
			try
			{
				while (core.Count == 0)
					Monitor.Wait(lockItem);

				// The list returned is never empty, because the wait above guarantees at least one
				// item.
				while (core.Count != 0)
				{
					l.Add(core.Dequeue());
				}
			}
			finally
			{
				Monitor.Exit(lockItem);
			}

			return l;
		}
	}
}
