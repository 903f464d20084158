/*
 * Wraps battle requests. Each method passes its callback, the route string "ReqBattle.<method>"
 * and its arguments, in parameter order, to AbsRequest.Send.
 */
using System;
using System.Collections.Generic;

public class ReqBattle : AbsRequest
{
	public void QuerySectionDefine(Action<SectionDefine> callback, int chapterId, int sectionId)
	{
		Send(callback, "ReqBattle.QuerySectionDefine", chapterId, sectionId);
	}

	/// <summary>
	/// Takes only the chapter id and gets a list of SectionDefine, where QuerySectionDefine needs
	/// both ids and gets one.
	/// </summary>
	public void QuerySectionInfo(Action<List<SectionDefine>> callback, int chapterId)
	{
		Send(callback, "ReqBattle.QuerySectionInfo", chapterId);
	}

	public void UnlockSection(Action<PlayerExtend> callback, int sectionId)
	{
		Send(callback, "ReqBattle.UnlockSection", sectionId);
	}

	public void RefreshSkill(Action<List<int>> callback, int chapterId, int sectionId, List<int> skills, int count)
	{
		Send(callback, "ReqBattle.RefreshSkill", chapterId, sectionId, skills, count);
	}

	/// <summary>
	/// The callback takes a long, the same type Finish later takes as battleId.
	/// </summary>
	public void Start(Action<long> callback, int chapterId, int sectionId, int friendId, int gold, int diamond, string skillNames)
	{
		Send(callback, "ReqBattle.Start", chapterId, sectionId, friendId, gold, diamond, skillNames);
	}

	/// <summary>
	/// Sends twelve values after the route, in exactly the parameter order, ending with sign.
	/// </summary>
	public void Finish(Action<BattleAward> callback, long battleId, int seconds, bool isSuccess, int star, int score, int extGold, int useMoney, List<int> useItem, string achievement, int bestCombo, int bombNum, string sign)
	{
		Send(callback, "ReqBattle.Finish", battleId, seconds, isSuccess, star, score, extGold, useMoney, useItem, achievement, bestCombo, bombNum, sign);
	}
}
