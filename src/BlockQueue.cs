using System.Collections.Generic;
using System.Threading;

/// <summary>
/// 线程安全的队列：Take 取出队头，队列为空时挂起等待 Push
/// </summary>
public class BlockQueue<T>
{
	private Queue<T> queue = new Queue<T>();

	public void Push(T item)
	{
		lock (queue)
		{
			queue.Enqueue(item);
			Monitor.Pulse(queue);
		}
	}

	public int Count
	{
		get
		{
			lock (queue)
			{
				return queue.Count;
			}
		}
	}

	/// <summary>
	/// Takes the head; blocks while the queue is empty.
	/// </summary>
	public T Take()
	{
		lock (queue)
		{
			while (queue.Count == 0)
			{
				Monitor.Wait(queue);
			}
			return queue.Dequeue();
		}
	}
}
