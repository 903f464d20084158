/*
 * PVP requests routed "ReqPVP.<method>", each passing the callback and its arguments, in parameter
 * order, to AbsRequest.Send.
 */
using System;
using System.Collections.Generic;

public class ReqPVP : AbsRequest
{
	public void QueryPvpConfig(Action<PvpConfig> callback)
	{
		Send(callback, "ReqPVP.QueryPvpConfig");
	}

	/// <summary>
	/// Sends nothing, and its callback takes an int, a list of OppPlayer and another int.
	/// </summary>
	public void ShowPlayer(Action<int, List<OppPlayer>, int> callback)
	{
		Send(callback, "ReqPVP.ShowPlayer");
	}

	public void LockFighter(Action<OppFighter> callback, long playerId, int rank, int fighterId)
	{
		Send(callback, "ReqPVP.LockFighter", playerId, rank, fighterId);
	}

	public void Start(Action<long> callback, long oppPlayerId, int gold, int diamond, string skillNames)
	{
		Send(callback, "ReqPVP.Start", oppPlayerId, gold, diamond, skillNames);
	}

	/// <summary>
	/// Unlike ReqBattle.Finish, this sends no extGold, useMoney or useItem, so nine values follow
	/// the route.
	/// </summary>
	public void Finish(Action<PVPBattleAward> callback, long battleId, int seconds, bool isSuccess, int star, int score, string achievement, int bestCombo, int bombNum, string sign)
	{
		Send(callback, "ReqPVP.Finish", battleId, seconds, isSuccess, star, score, achievement, bestCombo, bombNum, sign);
	}

	public void QueryPvpHistory(Action<List<TinyPvpLog>> callback)
	{
		Send(callback, "ReqPVP.QueryPvpHistory");
	}
}
