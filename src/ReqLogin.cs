/*
 * Wraps login and account requests. Each method forwards its callback, a "ReqLogin.<method>" route
 * and its arguments, in parameter order, to AbsRequest.Send.
 */
using System;
using System.Collections.Generic;

public class ReqLogin : AbsRequest
{
	/// <summary>
	/// The reply is a TinyAccount, whose long id and string token have the types FastEnterGame
	/// takes as accountId and token.
	/// </summary>
	public void AccountLogin(Action<TinyAccount> callback, string username, string channel, string imei, string terminal, string terminalDetail)
	{
		Send(callback, "ReqLogin.AccountLogin", username, channel, imei, terminal, terminalDetail);
	}

	public void FastEnterGame(Action<int, long, Player> callback, string serverId, long accountId, string token, string username, string channel, string imei, string terminal, string terminalDetail)
	{
		Send(callback, "ReqLogin.FastEnterGame", serverId, accountId, token, username, channel, imei, terminal, terminalDetail);
	}

	/// <summary>
	/// The callback has the same three-value shape as FastEnterGame's: an int, a long and a Player.
	/// </summary>
	public void CreatePlayer(Action<int, long, Player> callback, string name, string username, int head, string channel, string imei, string terminal, string terminalDetail)
	{
		Send(callback, "ReqLogin.CreatePlayer", name, username, head, channel, imei, terminal, terminalDetail);
	}

	public void QueryPlayerExtra(Action<PlayerExtra> callback)
	{
		Send(callback, "ReqLogin.QueryPlayerExtra");
	}

	public void QueryOtherInfo(Action<bool> callback)
	{
		Send(callback, "ReqLogin.QueryOtherInfo");
	}

	public void EnegryRecover(Action<bool> callback)
	{
		Send(callback, "ReqLogin.EnegryRecover");
	}

	/// <summary>
	/// Sends email before password, matching the parameter order.
	/// </summary>
	public void UpdateEmail(Action<bool> callback, string email, string password)
	{
		Send(callback, "ReqLogin.UpdateEmail", email, password);
	}
}
