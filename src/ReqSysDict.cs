/*
 * Config requests: QueryConfigUpdate sends a list of version strings and gets a list of int, and
 * QuerySysConfig sends an int ver.
 */
using System;
using System.Collections.Generic;

public class ReqSysDict : AbsRequest
{
	public void QueryConfigUpdate(Action<List<int>> callback, List<string> versions)
	{
		Send(callback, "ReqSysDict.QueryConfigUpdate", versions);
	}

	public void QuerySysConfig(Action<SysConfig> callback, int ver)
	{
		Send(callback, "ReqSysDict.QuerySysConfig", ver);
	}
}
