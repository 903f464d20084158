/*
 * Broadcasts game-wide notifications to whatever handlers have subscribed: user data changes,
 * pushed notices, pack, fighter, player and extension updates, new mail, achievements, finished
 * missions, logout, sound changes and payment replies. Each notification pairs a delegate type, a
 * public event and a send method. The send method checks for subscribers, writes a log line for
 * all kinds except the user-data change, and invokes the handlers synchronously on the caller's
 * thread. GlobalManager.instance.eventController hands out one lazily created instance, and
 * subscribers and senders must both use it to reach each other.
 */
using System.Collections.Generic;
using UnityEngine;

public class EventController
{
	// 用户数据变更事件
	public delegate void delegate_userDataChange();
	/// <summary>
	/// An event can only be raised from inside this class, so outside code raises it through the
	/// matching send method below and can itself only add or remove handlers.
	/// </summary>
	public event delegate_userDataChange UserDataChangeEvent;
	//推送通知消息
	public delegate void delegate_pushNotice(List<Notice> list);
    public event delegate_pushNotice PushNoticeEvent;
	//推送背包变更消息，用根据指定的packId替换
	public delegate void delegate_pushPackUpdate(List<Pack> list);
    public event delegate_pushPackUpdate PushPackUpdateEvent;
	//推送角色变更消息，用根据指定的fighterId替换
	public delegate void delegate_pushFighterUpdate(List<PlayerFighter> list);
    public event delegate_pushFighterUpdate PushFighterUpdateEvent;
	//推送玩家基本信息变更
	public delegate void delegate_pushPlayerInfo(Player player);
    public event delegate_pushPlayerInfo PushPlayerInfoEvent;
	//推送玩家的扩展数据
	public delegate void delegate_pushExtendUpdate(PlayerExtend extra);
    public event delegate_pushExtendUpdate PushExtendUpdateEvent;
	//推送新的邮件消息事件
	public delegate void delegate_PushNewMail();
    public event delegate_PushNewMail PushNewMailEvent;
	//推送新的成就事件
	public delegate void delegate_PushNewAchievement(List<int> achList);
    public event delegate_PushNewAchievement PushNewAchievementEvent;
	//推送新的任务完成事件
	public delegate void delegate_PushMissionFinish(List<int> list);
    public event delegate_PushMissionFinish PushMissionFinishEvent;
	//推送游戏登出事件
	public delegate void delegate_LoginOut();
    public event delegate_LoginOut PushLoginOutEvent;

	//推送游戏声音修改事件
	public delegate void delegate_soundChange();
	public event delegate_soundChange PushSoundChangeEvent;


	//游戏订单回复 事件
	public delegate void delegate_payBack();
	public event delegate_payBack PushPayBackEvent;


    public  void sendUserDataChangeEvent()
    {
        // The field is null while no handler is subscribed, and invoking it then would throw
        // NullReferenceException; with no subscribers the call does nothing.
        if(UserDataChangeEvent != null)
        {           
            // Handlers run in the order they were added; if one throws, the later ones are skipped
            // and the exception reaches the caller of this method.
            UserDataChangeEvent();
        }
    }
    public void sendPushNoticeEvent(List<Notice> list)
    {
        if (PushNoticeEvent != null)
        {
            Debug.Log("广播 推送通知消息");
            // The same list instance goes to every handler, so a handler that modifies it changes
            // what later handlers see.
            PushNoticeEvent(list);
        }
    }

    public void sendPushPackUpdateEvent(List<Pack> list)
    {
        if (PushPackUpdateEvent != null)
        {
           
			Debug.Log("推送背包变更消息，用根据指定的packId替换");
            PushPackUpdateEvent(list);
        }
    }

    public void sendPushFighterUpdateEvent(List<PlayerFighter> list)
    {
        if (PushFighterUpdateEvent != null)
        {
     
                   Debug.Log("广播 推送角色变更消息，用根据指定的fighterId替换");
            PushFighterUpdateEvent(list);
        }
    }

    public void sendPushPlayerInfoEvent(Player player)
    {
        if (PushPlayerInfoEvent != null)
        {
 
            Debug.Log("广播 推送玩家基本信息变更");
            PushPlayerInfoEvent(player);

        }
    }

    public void sendPushExtendUpdate(PlayerExtend extra)
    {
        if (PushExtendUpdateEvent != null)
        {
 
            Debug.Log("广播 推送玩家基本信息变更");
            PushExtendUpdateEvent(extra);

        }
    }

    public void sendPushNewMail()
    {
        if (PushNewMailEvent != null)
        {
            Debug.Log("广播 推送新邮件信息");
            PushNewMailEvent();
        }
    }

    public void SendPushNewAchievement(List<int> achList)
    {

        if (PushNewAchievementEvent != null)
        {
            Debug.Log("广播 有新成就信息");
            PushNewAchievementEvent(achList);
        }
    }

    public void SendPushMissionFinishEvent(List<int> list)
    {
        if (PushMissionFinishEvent != null)
        {
            Debug.Log("广播 有任务完成信息");
            PushMissionFinishEvent(list);
        }
    }

    public void sendPushLoginOutEvent()
    {
        if (PushLoginOutEvent != null)
        {
            Debug.Log("广播   游戏登出事件");
            PushLoginOutEvent();
        }
    }    

    public void sendSoundChangeEvent()
    {
        if (PushSoundChangeEvent != null)
        {
            Debug.Log("广播 游戏声音修改事件");
            PushSoundChangeEvent();
        }
    }


    public void sendPushPayBackEvent()
    {
        if (PushPayBackEvent != null)
        {
            Debug.Log(" 订单回馈 事件");
            PushPayBackEvent();
        }
    }
}
