/*
 * Subscribes callers to server pushes. Each method takes a handler and a flag. When the flag is
 * true it hands the handler to AbsPusher's RegistHandler, and when false to UnregistHandler, keyed
 * by a name string in both cases. The handler's type arguments give the payload each push
 * delivers: a single int, Player or PlayerExtend, or a list of Notice, Pack, PlayerFighter or int.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's server pushes; each registration is named after its method, as AbsPusher.PushScore.
/// </summary>
public class PushDefault : AbsPusher
{
	/// <summary>
	/// The MonoBehaviour is passed straight to AbsPusher, and this class keeps no state of its own.
	/// </summary>
	public PushDefault(MonoBehaviour par) : base(par)
	{
	}

	//公告
	public void PushNotice (Action<List<Notice>> PushNotice, bool isRegist)
	{
		if (isRegist)
		{
			// The key string is repeated in the removal branch, so changing one copy alone would
			// make removal use a different name from registration.
			this.RegistHandler ("PushNotice",PushNotice);
		}
		else
		{
			UnregistHandler("PushNotice",PushNotice);
		}
	}

	//背包
	public void PushPackUpdate (Action<List<Pack>> PushPackUpdate, bool isRegist)
	{
		if (isRegist)
		{
			this.RegistHandler ("PushPackUpdate",PushPackUpdate);
		}
		else
		{
			UnregistHandler("PushPackUpdate",PushPackUpdate);
		}
	}

	//卖艺人
	public void PushFighterUpdate (Action<List<PlayerFighter>> PushFighterUpdate, bool isRegist)
	{
		if (isRegist)
		{
			this.RegistHandler ("PushFighterUpdate",PushFighterUpdate);
		}
		else
		{
			UnregistHandler("PushFighterUpdate",PushFighterUpdate);
		}
	}

	//账户
	public void PushPlayerInfo (Action<Player> PushPlayerInfo, bool isRegist)
	{
		// Unlike the list pushes, this one hands the handler a single Player object.
		if (isRegist)
		{
			this.RegistHandler ("PushPlayerInfo",PushPlayerInfo);
		}
		else
		{
			UnregistHandler("PushPlayerInfo",PushPlayerInfo);
		}
	}

	//账户扩展
	public void PushExtendUpdate (Action<PlayerExtend> PushExtendUpdate, bool isRegist)
	{
		if (isRegist)
		{
			this.RegistHandler ("PushExtendUpdate",PushExtendUpdate);
		}
		else
		{
			UnregistHandler("PushExtendUpdate",PushExtendUpdate);
		}
	}

	//新邮件
	public void PushNewMail (Action<int> PushNewMail, bool isRegist)
	{
		// The handler gets one int rather than a mail object.
		if (isRegist)
		{
			this.RegistHandler ("PushNewMail",PushNewMail);
		}
		else
		{
			UnregistHandler("PushNewMail",PushNewMail);
		}
	}

	//任务完成
	public void PushMissionFinish (Action<List<int>> PushMissionFinish, bool isRegist)
	{
		if (isRegist)
		{
			this.RegistHandler ("PushMissionFinish",PushMissionFinish);
		}
		else
		{
			UnregistHandler("PushMissionFinish",PushMissionFinish);
		}
	}

	//任务接受
	public void PushMissionReceive (Action<int> PushMissionReceive, bool isRegist)
	{
		if (isRegist)
		{
			this.RegistHandler ("PushMissionReceive",PushMissionReceive);
		}
		else
		{
			UnregistHandler("PushMissionReceive",PushMissionReceive);
		}
	}

	//账户登出通知
	public void PushSessionKill (Action<int> PushSessionKill, bool isRegist)
	{
		if (isRegist)
		{
			this.RegistHandler ("PushSessionKill",PushSessionKill);
		}
		else
		{
			UnregistHandler("PushSessionKill",PushSessionKill);
		}
	}

	//新成就通知
	public void PushPlayerAch (Action<List<int>> PushPlayerAch, bool isRegist)
	{
		// New achievements arrive as a list of int ids, so one push can carry several.
		if (isRegist)
		{
			this.RegistHandler ("PushPlayerAch",PushPlayerAch);
		}
		else
		{
			UnregistHandler("PushPlayerAch",PushPlayerAch);
		}
	}

	//充值成功
	public void PushOrderSuccess (Action<int> PushOrderSuccess, bool isRegist)
	{
		if (isRegist)
		{
			this.RegistHandler ("PushOrderSuccess",PushOrderSuccess);
		}
		else
		{
			UnregistHandler("PushOrderSuccess",PushOrderSuccess);
		}
	}
}
