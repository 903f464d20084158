/*
 * Keeps a single queue of outgoing messages, which run drains on its own thread. Each message is
 * sent over its route's connection. On failure the thread sleeps a second and requeues the message
 * once. After a second failure the waiting handler is told of the connection failure and removed
 * from the handler map.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 一个线程队列，用来发送消息
/// </summary>
public class SendThread 
{
	/// <summary>
	/// Static, so every caller and every SendThread instance share one queue.
	/// </summary>
	private static BlockQueue<Message> queue = new BlockQueue<Message>();

	public static void AddMsg(Message m)
	{
		queue.Push (m);
	}

	public void run ()
	{
		try
		{
		while(true)
		{
			Message m = queue.Take ();//会挂起

            try
            {
                Connector.getConnection (m.route).Send (m);
            }
            catch (Exception)
            {
                System.Threading.Thread.Sleep(1 * 1000);
                // For example, the first failure makes resendCount 1 and the message goes to the
                // back of the queue; the second makes it 2 and ends the retries.
                m.resendCount++;
                if (m.resendCount < 2)
                {
                    SendThread.AddMsg(m);
                }
                else
                {

					RemoteHandler handle = null;
					lock (NetWorkDictionary.handlerMap) NetWorkDictionary.handlerMap.TryGetValue (m.msgId, out handle);
					if (handle != null)
					{
						handle.SendConnectionFailed(m);
						lock (NetWorkDictionary.handlerMap) NetWorkDictionary.handlerMap.Remove (m.msgId);
					}
					
                }
                Log.e ("connecting failed");
            }
			

		}
		}
		catch (System.Threading.ThreadInterruptedException)
		{
			// ServerObjectView.ForceDisconnect interrupts this thread to end it.
		}

	}
}
