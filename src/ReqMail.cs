/*
 * Mail requests routed "ReqMail.<method>". Read, Receive and Delete each take a long mailId;
 * Read's callback gets the Mail itself, while the others get a bool.
 */
using System;
using System.Collections.Generic;

public class ReqMail : AbsRequest
{
	public void QueryList(Action<List<Mail>> callback)
	{
		Send(callback, "ReqMail.QueryList");
	}

	public void Read(Action<Mail> callback, long mailId)
	{
		Send(callback, "ReqMail.Read", mailId);
	}

	public void Receive(Action<bool> callback, long mailId)
	{
		Send(callback, "ReqMail.Receive", mailId);
	}

	public void Delete(Action<bool> callback, long mailId)
	{
		Send(callback, "ReqMail.Delete", mailId);
	}
}
