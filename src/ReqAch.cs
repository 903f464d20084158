/*
 * Sends ReqAch.QueryAch with no arguments, and the callback takes a list of Ach.
 */
using System;
using System.Collections.Generic;

public class ReqAch : AbsRequest
{
	public void QueryAch(Action<List<Ach>> callback)
	{
		Send(callback, "ReqAch.QueryAch");
	}
}
