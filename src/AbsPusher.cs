/*
 * Lets callers subscribe delegates to server pushes by name and runs the pushed callbacks on the
 * Unity main thread. Registering stores a RemoteHandler for each delegate in the shared
 * NetWorkDictionary.serverPusherHandlerMap set for that name. The receive thread decodes a push,
 * fills each handler's arguments and queues the handler on this pusher. The coroutine started by
 * the constructor drains that queue, one handler per frame.
 */
using System.Collections;
using System.Collections.Generic;
using ConsoleApplication1;
using UnityEngine;
using System;

public class AbsPusher : RemoteContext
{
	/// <summary>
	/// Null until SetContext runs; while null, GetContext returns the shared defaultContext.
	/// </summary>
	protected RemoteContext context;

	protected MonoBehaviour par;

	public BlockQueue<RemoteHandler> queue = new BlockQueue<RemoteHandler> ();

	/// <summary>
	/// One instance shared by every pusher, used while no context has been set.
	/// </summary>
	private static RemoteContext defaultContext = new DefaultContext();

	protected AbsPusher(MonoBehaviour par)
	{
		this.par = par;
		// par must be an active MonoBehaviour, because the coroutine that drains queue runs on it.
		par.StartCoroutine (DoCallback ());
	}
	
	public RemoteContext GetContext()
	{
		if(context == null)
		{
			return defaultContext;
		}
		else
		{
			return context;
		}
	}
	
	public void SetContext(RemoteContext ctx)
	{
		context = ctx;
	}

	protected IEnumerator DoCallback()
	{
		// Loops for as long as par's coroutines run. With handlers waiting it invokes one per
		// frame; otherwise it polls every half second, so a push can wait up to 0.5 s before its
		// callback runs.
		while (true)
		{
			if (queue.Count > 0)
			{
				// Take removes the next handler; its DoInvoke runs here, on the Unity thread, not on
				// the receive thread.
				queue.Take().DoInvoke();
				yield return new WaitForEndOfFrame();
			}
			else
			{
				yield return new WaitForSeconds(0.5f);
			}
		}
	}

	/// <summary>
	/// Adds callback under funName and creates the name's set on first use. The handler uses this
	/// pusher as its context, so failures reach this pusher's RemoteContext hooks.
	/// </summary>
	protected void RegistHandler(string funName,Delegate callback)
	{
		HashSet<RemoteHandler> handlers = null;
		bool found = NetWorkDictionary.serverPusherHandlerMap.TryGetValue (funName, out handlers);
		if (!found)
		{
			handlers = new HashSet<RemoteHandler>();
			NetWorkDictionary.serverPusherHandlerMap.Add (funName, handlers);
		}
		RemoteHandler h = new RemoteHandler(callback,this);
		// The duplicate check compares delegates through find. HashSet alone would compare
		// RemoteHandler references, and every call here builds a new handler.
		RemoteHandler tarHandler = find (h,handlers);
		if (tarHandler == null)
		{
			// The constructor does not set relatedPusher, and PushCallBack needs it to reach this
			// pusher's queue.
			h.relatedPusher = this;
			handlers.Add (h);
		}
	}

	/// <summary>
	/// 订阅积分全局变化 只要订阅一次
	/// 例子
	/// </summary>
	/// <param name="PushScore">Callback for the score push.</param>
	/// <param name="isRegist">If set to <c>true</c> subscribes, otherwise unsubscribes.</param>
	public void PushScore (System.Action<System.Int32 > PushScore, bool isRegist)
	{
		// The registered name must equal the function name the receive thread reads from the push,
		// or this callback never fires.
		if (isRegist)
		{
			this.RegistHandler ("PushScore",PushScore);
		}
		else
		{
			UnregistHandler("PushScore",PushScore);
		}
	}

	//同上面的例子
	public void Pushtest (System.Action<System.String > Pushtest, bool isRegist)
	{
		if (isRegist)
		{
			// This is registered under "PushShowName", not under the method's own name; the
			// server's push name decides which set is hit.
			this.RegistHandler ("PushShowName",Pushtest);
		}
		else
		{
			UnregistHandler("PushShowName",Pushtest);
		}
	}

	/// <summary>
	/// Removes the handler whose delegate equals callback. An unknown name or delegate is ignored,
	/// and the name's set stays in the map even when it becomes empty.
	/// </summary>
	protected void UnregistHandler(string funName,Delegate callback)
	{
		HashSet<RemoteHandler> handlers = null;
		bool found = NetWorkDictionary.serverPusherHandlerMap.TryGetValue (funName, out handlers);
		if (!found)
		{
			return;
		}
		RemoteHandler h = new RemoteHandler(callback,this);
		RemoteHandler tarHandler = find (h,handlers);
		if (tarHandler != null)
		{
			handlers.Remove (tarHandler);
		}
	}

	/// <summary>
	/// A linear search that returns the first handler whose successCallback equals target's,
	/// meaning the same method and the same target object. It returns null when hash is null or
	/// nothing matches.
	/// </summary>
	protected static RemoteHandler find(RemoteHandler target, HashSet<RemoteHandler> hash)
	{
		if (hash == null)
		{
			return null;
		}
		foreach (RemoteHandler h in hash)
		{
			if (h.successCallback.Equals(target.successCallback))
			{
				return h;
			}
		}
		return null;
	}

	/// <summary>
	/// Drops every handler registered under funName, including those of other pushers.
	/// </summary>
	protected void UnregistAction(string funName)
	{
		NetWorkDictionary.serverPusherHandlerMap.Remove (funName);
	}
}
