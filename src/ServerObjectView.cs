/*
 * Owns the game's server session. initView stops any running session, starts a receive route and a
 * background send thread, and registers push handlers that update Global state and send
 * EventController events. A static flag and instance keep one registered object, kept across scene
 * loads and listening for logout; logout and OnDestroy tear the connection down, stop coroutines
 * and disable ServerListenerView. Pack pushes are merged into Global.playerExtra.packList by one
 * of three paths. CheckAliveReconnect rebuilds the session when the socket is down, or on every
 * third call.
 */
using System;
using UnityEngine;
using System.Threading;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class ServerObjectView : MonoBehaviour {
	private static bool isExit;
	private bool isFirstTime;
	Thread threadSend;
	Route route;
	PushDefault pusher;
	ReqLogin r;
    GameObject prefabAchInfo;
	private static int retryCount;

	private List<int> usedItemIds;
	//单利类
	private static ServerObjectView instance =null;


	public static ServerObjectView GetInstance(){

		return instance;
	}
	void Awake(){
	}

	public void initView() {
		// Runs on every call, even when the object is already registered, so the handler map is
		// cleared and rebuilt each time; the registered view's threads are stopped first.
		if(isExit) instance.ForceDisconnect();
		InitServer();
		if(!isExit)
		{	
			// Only the first call after start or logout registers, so the logout handler is added
			// once; later calls replace the connection and keep the registration.
			isExit = true;
			DontDestroyOnLoad(gameObject);  
			//增删注册登出事件
			GlobalManager.instance.eventController.PushLoginOutEvent+=new EventController.delegate_LoginOut(LogOut);
			instance = this;
		}
	}

	void Start (){
	}
	
	void Update() {
	}

	/// <summary>
	/// 帐户登出
	/// </summary>
	private void LogOut() {
		Debug.Log("LogOut=========");
		// Clearing isExit first makes the next initView skip ForceDisconnect on the old instance
		// and register afresh; OnDestroy is called directly, so the GameObject stays alive.
		isExit = false;
		OnDestroy();
	}
	/**
	 * 初始化服务器
	 * */
	void InitServer() {	
		try
		{
			NetWorkDictionary.serverPusherHandlerMap.Clear();
			route = Route.GetDefault();
			route.StartReceive();
			SendThread sender = new SendThread();
			ThreadStart send =new ThreadStart(sender.run);
			threadSend = new Thread(send);
			//加载数据线程标志
			threadSend.IsBackground = true;
			threadSend.Start();
			//接收推送
			pusher = new PushDefault(this);
			//公告
			pusher.PushNotice(PushNotice,true);
			//背包
			pusher.PushPackUpdate(PushPackUpdate,true);
			//卖艺人
			pusher.PushFighterUpdate(PushFighterUpdate,true);
			//账户
			pusher.PushPlayerInfo(PushPlayerInfo,true);
			//账户扩展
			pusher.PushExtendUpdate(PushExtendUpdate,true);
			//新邮件
			pusher.PushNewMail(PushNewMail,true);
			//任务完成
			pusher.PushMissionFinish(PushMissionFinish,true);
			//任务接受
			pusher.PushMissionReceive(PushMissionReceive,true);
			//账户登出通知
			pusher.PushSessionKill(PushSessionKill,true);
            //新成就通知
            pusher.PushPlayerAch(PushNewAchievement,true);


		}
		catch(Exception e)
		{
			// Failures are only printed, so a partial setup, for example a started route with no
			// send thread, can remain.
			MonoBehaviour.print (e);
		}
	}

	/**
	 * 被顶掉线
	 */
	private void PushSessionKill(int type) 
	{
		GlobalManager.instance.messageServerController.TokenTimeOut("登录状态已过期");
	}

	//-----------------------------------
	//server Pusher
	/**
	 * 公告
	 */
	private void PushNotice(List<Notice> list){
		Debug.Log("广播 PushNotice");
		GlobalManager.instance.eventController.sendPushNoticeEvent(list);
	}

	/**
	 * 背包物品发生改变
	 */ 
	private void PushPackUpdate(List<Pack> list) {
		// Rebuilt on every push from Global.ItemFromPacket before any of the paths below uses it.
		usedItemIds =new List<int> ();
		Debug.LogWarning("广播 PushPackUpdate");

		GlobalManager.instance.eventController.sendPushPackUpdateEvent(list);	
		//列出所有不重复的物品ID
		GetNoSameItemListInGame ();
		//用来更新Global.playerExtra.packList的数据
		Pack tempPack = null;
		//如果包裹被清空
		bool numIsZero = PackListIsNull ();
		if (numIsZero) 
		{
			//认为是第一次更新包裹  Global.playerExtra.packList 等于后台推过来的数量
			Global.playerExtra.packList = list;
		} 
		else
		{
			//说明是主动发送邮件领取 或者是在游戏中使用
			if (Global.ItemFromPacket.Count != 0) {
				DoHandlerUseInGamePackList (list,tempPack);
			} else {
				DoPackHandlerInEmail(list);
			
			}
		}
	}
	/// <summary>
	/// 检查List是否为空
	/// </summary>
	private bool PackListIsNull() 
	{
		int count = 0;
		// Counts entries whose goodsCount is 0 and returns true only when that count is exactly 3.
		for (int i = 0; i < Global.playerExtra.packList.Count; i++) 
		{
				if(Global.playerExtra.packList[i].goodsCount == 0)
				{
					count ++;
				}
		}
		if (count == 3) 
		{
			return true;
		}
		return false;
	}

	private void GetNoSameItemListInGame(){
		for (int i = 0; i < Global.ItemFromPacket.Count; i++) 
		{
			// ItemType values are converted to ints and deduplicated, so [5, 5, 7] yields
			// usedItemIds [5, 7].
			int tempChangeItemId = Convert.ToInt32(Global.ItemFromPacket[i]);
			if (usedItemIds.IndexOf(tempChangeItemId) == -1) 
			{
				usedItemIds.Add(tempChangeItemId);
			}
		}
	}

	private void DoHandlerUseInGamePackList(List<Pack> list,Pack pack) 
	{
		// A pushed entry with a nonzero goodsId copies its count onto the matching local pack and
		// drops that id from usedItemIds; an entry with goodsId 0 sets the local count of every
		// remaining used item to 0.
		for (int j = 0; j < list.Count; j++) 
		{
			//可能发生装备消失 （装备是被穿戴 而没有带走）  或者 材料消失 或者 耗材 数量改变
			if(list[j].goodsId !=0)
			{
				// Removing from usedItemIds while indexing skips the next element in that pass.
				for (int i = 0; i < usedItemIds.Count; i++) 
				{
					pack = Global.playerExtra.packList.Where(a=>a.goodsId == usedItemIds[i]).FirstOrDefault();
					//如果消失的物品 包含本次变更的装备 则 改变该包裹 否则忽略变更
					if(list[j].goodsId == usedItemIds[i])
					{
						//如果该物品 在通知消息中存在 说明物品 是新增加的 反之为消失
						pack.goodsCount = list[j].goodsCount;
						usedItemIds.Remove(usedItemIds[i]);
					}
				}
			}
			//如果发生装备消失
			else
			{
				for (int i = 0; i < usedItemIds.Count; i++) 
				{
					pack = Global.playerExtra.packList.Where(a=>a.goodsId == usedItemIds[i]).FirstOrDefault();
					pack.goodsCount = 0;
				}
			}
		}
		// Reset so that the next push with no in-game use takes the mail path.
		Global.ItemFromPacket = new List<ItemType>();
	}

	private void ShowPackList() 
	{
		List<Pack> list = Global.playerExtra.packList;
		string text = string.Empty;
		for (int i = 0; i < list.Count; i++) 
		{
			text = text + "(__Id:"+list[i].goodsId+"__Count:"+list[i].goodsCount+")";
		}
		Debug.LogWarning(text);
	}
	private void DoPackHandlerInEmail(List<Pack> list) 
	{
		// Only ids already in the local list are updated, and pushed ids with no local entry are
		// ignored: local {3:1} with push {3:4, 9:2} leaves {3:4}.
		for (int i = 0; i < list.Count; i++) 
		{
			for (int j = 0; j < Global.playerExtra.packList.Count; j++) 
			{
				if(list[i].goodsId == Global.playerExtra.packList[j].goodsId)
				{
					Global.playerExtra.packList[j].goodsCount = list[i].goodsCount;
				}
			}

		}
	}

	/**
	 * 卖艺人物品信息发生改变
	 */
	private void PushFighterUpdate(List<PlayerFighter> list){
		Debug.Log("广播 PushFighterUpdate");
		GlobalManager.instance.eventController.sendPushFighterUpdateEvent(list);
	}

	/**
	 * 账户发生改变
	 */
	private void  PushPlayerInfo(Player player)	{
		Debug.Log("广播 用户信息更改");
		// Global.USER_DATA is updated before the event is sent, so handlers that read it see the
		// pushed values.
		DataHelper.instance.InjectionPlayerToUser (Global.USER_DATA,player);
		GlobalManager.instance.eventController.sendPushPlayerInfoEvent(player);
	}

	/**
	 * 账户扩展信息发生改变
	 */
	private void PushExtendUpdate(PlayerExtend extra){
		Debug.Log("广播 玩家扩展信息");
		DataHelper.instance.InjectionPlayerExtend (extra);
		GlobalManager.instance.eventController.sendPushExtendUpdate(extra);
	}

	/**
	 * 有新邮件
	 */
	private void PushNewMail(int num){
		GlobalManager.instance.eventController.sendPushNewMail();
		Global.isNewMail = true;
	}

    /**
     * 新成就
     */ 
    private void PushNewAchievement(List<int> list){
		Global.IsHaveNewAchievement = true;
		Global.newAchievementList = list;
        StartCoroutine(showAchInfo(list));
		GlobalManager.instance.eventController.SendPushNewAchievement(list);
    }

    private IEnumerator showAchInfo(List<int> list) {
        GameObject wordAnimation = Resources.Load("PrefabLight/Moudle/Word/Prefab_Animation_word") as GameObject;
        prefabAchInfo = Resources.Load("PrefabLight/Moudle/Achievement/Prefab_Achivement_animation") as GameObject;
        GameObject word = NGUITools.AddChild(UIManager.getGameObject(), wordAnimation);
        WordAnimation wordAni = word.transform.FindChild("word").GetComponent<WordAnimation>();
        wordAni.type = 0;
        // The word animation stays for one second, then each achievement popup starts 2.73 seconds
        // after the one before, so three ids finish about 9.2 seconds after the push.
        yield return new WaitForSeconds(1f);
        Destroy(word);
        for (int i = 0; i < list.Count; i++) {
            CreateAchInfo(list[i]);
            yield return new WaitForSeconds(2.73f);
        }
    }

    private void CreateAchInfo(int id) {
        var achInfo = NGUITools.AddChild(UIManager.getGameObject(), prefabAchInfo);
        achInfo.GetComponent<AchievementAnimation>().achievementId = id;
    }

	/**
	 * 有新任务通知
	 */
	private void PushMissionFinish(List<int> list){
		Debug.Log("============PushMissionFinish"+list.Count);

		Global.isNewMission = true;

		foreach(int missID in list)
		{
			TaskInfo mInfo = TaskInfo.getTaskInfoByID(missID.ToString());

			Debug.Log("============toasttaskController.Show" + mInfo.taskName);

			GlobalManager.instance.toasttaskController.Show(mInfo.taskName, "任务完成");
		}
		GlobalManager.instance.eventController.SendPushMissionFinishEvent(list);
	}

	/**
	 * 有新任务接收
	 */
	private void PushMissionReceive(int num){
		Global.isNewMission = true;
		// A null list is sent here, so handlers of this event must accept null.
		GlobalManager.instance.eventController.SendPushMissionFinishEvent(null);
	}

	//--------------------------

	/**
	 * 判断是否存活
	 */
	private bool IsSocketActive() 
	{
		// Alive means a send thread that is still running plus a connected socket on the default
		// route.
		if (null == threadSend)
		{
			return false;
		}
		if (!threadSend.IsAlive)
		{
			return false;
		}
		Route route = Route.GetDefault();
		UnitySocket socket = route.GetConnection();
		if (!socket.IsConnect())
		{
			return false;
		}
		return true;
	}
	/// <summary>
	/// 检查活性 重连
	/// </summary>
	public void CheckAliveReconnect() 
	{
		// retryCount persists across calls and resets only after a reconnect, so with a live
		// socket calls one and two do nothing and the third forces a reconnect.
		retryCount ++;
		if (retryCount > 2 || !IsSocketActive()) 
		{
			ForceDisconnect();
			//如果不活动则重新链接
			InitServer();
			Route route = Route.GetDefault();
			route.AfterReconnected();
			retryCount = 0;
		}
	}

	/// <summary>
	/// 强制和服务器断开链接 ---- 手机休眠 时需要断开连接 
	/// </summary>
	private void ForceDisconnect() {
		if (threadSend != null) {
			// Interrupt only takes effect when the thread blocks, sleeps or waits; the field is
			// cleared at once, so IsSocketActive reports the session as down.
			threadSend.Interrupt();
			threadSend = null;
		}
		if (route != null) {
			route.EndReceive();
			route.Disconnect();
		}
	}
	/**
	 * 退出游戏
	 * */
	void OnDestroy(){
		Log.b("EEEEERRRRRRRRRROOOOOOOOOORRRRRRRRRR "+this);
		ForceDisconnect ();
		StopAllCoroutines();
		// Disabling the listener stops queued UI flags from being handled after the session ends.
		ServerListenerView.enabled = false;
		UILoading.Close();
		// Removing with a new delegate works because delegates compare equal by target and method.
		GlobalManager.instance.eventController.PushLoginOutEvent-=new EventController.delegate_LoginOut(LogOut);		
	}
}
