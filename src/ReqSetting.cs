/*
 * Settings requests routed "ReqSetting.<method>". QueryPlayerInfo takes a player id and gets a
 * MyInfo, while the head, name and gift-code calls each get a bool.
 */
using System;
using System.Collections.Generic;

public class ReqSetting : AbsRequest
{
	public void QueryPlayerInfo(Action<MyInfo> callback, long playerId)
	{
		Send(callback, "ReqSetting.QueryPlayerInfo", playerId);
	}

	public void UpdateUserHead(Action<bool> callback, int type, int headId)
	{
		Send(callback, "ReqSetting.UpdateUserHead", type, headId);
	}

	public void UpdateUserName(Action<bool> callback, string name)
	{
		Send(callback, "ReqSetting.UpdateUserName", name);
	}

	public void GiftCode(Action<bool> callback, string code)
	{
		Send(callback, "ReqSetting.GiftCode", code);
	}
}
