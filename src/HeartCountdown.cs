/*
 * Schedules local notifications from player-info pushes. Each push queues a random reminder one
 * hour out. When energy has changed and is not yet 10, it also queues a notice timed to when the
 * hearts refill. It subscribes in Start and unsubscribes in OnDestroy; regaining focus with
 * account data asks the server to recover energy, and pausing hands off to PNotification.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeartCountdown : MonoBehaviour {
	// Use this for initialization
	private int lastEnergy;
	private bool isStart ;
	void Start () {
		GlobalManager.instance.eventController.PushPlayerInfoEvent+=UserDataChange;
	}
	
	// Update is called once per frame
	void Update () {
	}

	void EscapeOK(){
		Application.Quit();
	}

	void EscapeCancel() {

	}

	private void UserDataChange(Player player)
	{
		string title = Global.GameName;
		// Random.Range with int bounds excludes the maximum, so one of the three messages at
		// indices 0 to 2 is picked.
		string body = getContent()[Random.Range(0,3)];
		long time = 3600*1000;
		PNotification.instance.sendMessage(title,body,time,100002);
		//如果和之前的爱心数值 相同 就说明 没有刷新到爱心 ，
		if (lastEnergy == Global.USER_DATA.energy) {
				return;
		}
		//反之则更新爱心数值
		lastEnergy = Global.USER_DATA.energy;
		//假如爱心 恢复满了 则不通知
		if (Global.USER_DATA.energy == 10) {
			return;
		}
		title = Global.GameName;
		body = "你的爱心满了！快回来参加冒险吧！";
		// Minutes until full, at ten minutes per heart, converted to milliseconds: energy 7 gives
		// 3*10*60*1000 = 1,800,000 ms, half an hour.
		time = (10 - Global.USER_DATA.energy)*10*60*1000;
		PNotification.instance.sendMessage (title,body,time,100001);
	}

	private void CheckUserEnergy() {
		Debug.Log("CheckUserEnergy--- heart  was  full ");
		if (Global.USER_DATA == null) 
		{
			return;
		}
		//如果爱心满了  则输出日志
		if (Global.USER_DATA.energy == 20) 
		{
			Debug.Log(" Global.USER_DATA.energy  is  full   tell the player");
		}
	}

	private List<string> getContent()
	{
		List<string> result = new List<string>();
		result.Add("春丽和龙渴望您回来带领他们走上胜利！");
		result.Add("你有一封挑战书！快去迎战吧！");
		result.Add("有人上门踢馆子！快回来把他们揍飞！");
		return result;
	}

	void OnApplicationFocus(bool isFocus) {
		//假如唤醒程序
		if (isFocus) 
		{
			//如果账户信息不为空
			if (Global.USER_DATA != null)  
			{
				ReqLogin req = new ReqLogin();

				req.EnegryRecover(EnegryRocoverBack);
			}
		}
	}

	void OnApplicationPause(bool isPause) {
		//暂停程序  只会推出应用 APP还在后台挂着
		if (isPause) 
		{
			PNotification.instance.sendMessageAfterConnect();
		}
	}

	private void EnegryRocoverBack(bool back){
		
	}

	void OnDestroy() {
		GlobalManager.instance.eventController.PushPlayerInfoEvent-=UserDataChange;
	}
}
