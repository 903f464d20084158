/*
 * Order requests routed "ReqOrder.<method>". CreateOrder sends count before mallId, the reverse of
 * ReqMall.Buy, and FinishOrderCheck's callback takes a bool and an int.
 */
using System;
using System.Collections.Generic;

public class ReqOrder : AbsRequest
{
	public void QueryOrderMall(Action<List<Mall>> callback)
	{
		Send(callback, "ReqOrder.QueryOrderMall");
	}

	public void QueryGift(Action<List<Mall>> callback)
	{
		Send(callback, "ReqOrder.QueryGift");
	}

	public void CreateOrder(Action<OrderInfo> callback, int count, int mallId, string imei)
	{
		Send(callback, "ReqOrder.CreateOrder", count, mallId, imei);
	}

	public void FinishOrderCheck(Action<bool, int> callback, string token)
	{
		Send(callback, "ReqOrder.FinishOrderCheck", token);
	}
}
