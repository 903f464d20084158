/*
 * Base for request classes. It picks a RemoteContext, either its own or a shared default, and
 * hands each call to that context's InnerSender after signalling the start of a request.
 */
using System;
using UnityEngine;
using ConsoleApplication1;

public class AbsRequest
{
	protected RemoteContext context;

	public AbsRequest ()
	{
	}

	private static RemoteContext defaultContext = new DefaultContext();
	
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

	/// <summary>
	/// OnRequestStart is called before the sender is fetched, so the start notice always comes
	/// before the send.
	/// </summary>
	protected InnerSender Sender()
	{
		IRemoteContext ctx = GetContext ();
		ctx.OnRequestStart ();
		return GetContext ().GetSender ();
	}

	/// <summary>
	/// h is the callback for the reply, and obj are the arguments, written in order.
	/// </summary>
	public void Send(Delegate h, string remoteFuncName,params object[] obj)
	{
       
		Sender ().Send (h, remoteFuncName, obj);
	}

	public void SendSync(Delegate h, string remoteFuncName,params object[] obj)
	{
		Sender().SendSync(h,remoteFuncName,obj);
	}
}
