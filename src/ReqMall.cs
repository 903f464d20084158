/*
 * Mall requests routed "ReqMall.<method>". BuyInGame takes a battle id of the long type that
 * ReqBattle.Start's callback receives, plus an item type.
 */
using System;
using System.Collections.Generic;

public class ReqMall : AbsRequest
{
	public void QueryMall(Action<List<Mall>> callback)
	{
		Send(callback, "ReqMall.QueryMall");
	}

	public void Buy(Action<bool> callback, int mallId, int count)
	{
		Send(callback, "ReqMall.Buy", mallId, count);
	}

	public void BuyInGame(Action<bool> callback, long battleId, int itemType)
	{
		Send(callback, "ReqMall.BuyInGame", battleId, itemType);
	}
}
