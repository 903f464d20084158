/*
 * Shows the player's profile from Global.USER_DATA: head, name, id, level, experience bar,
 * currencies and energy. When energy is under 5, it runs a countdown to the next recovery. Coins
 * and gems are read again once a second in Update. Chapter, rank and win streak are filled when
 * QueryPlayerInfo replies. Buttons open the shop, the name and head choosers, or go back.
 */
using UnityEngine;
using System;

public class PersonalInfoView : BaseView {
	public UISprite head;
	public UILabel labName;
	public UILabel labId;
	public UILabel labLevel;
	public UILabel labBarTxt;
	public UILabel labCoin;
	public UILabel labGem;
	public UILabel labHreat;
	public UISprite hreats;
	public UILabel labChapter;
	public UILabel labRanking;
	public UILabel labEvenWin;
	public UIProgressBar expBar;
	public GameObject chooseHead;
	public GameObject choosName;
	private float refreshTime = 1f;

	public override void InitView()
	{
		this.chooseHead.SetActive(true);
		this.chooseHead.SetActive(false);
		head.spriteName = "picture_"+Global.USER_DATA.head;
		labName.text = Global.USER_DATA.name;
		labId.text = "id:"+Global.USER_DATA.id;
		labLevel.text = "LV."+Global.USER_DATA.level;
		labBarTxt.text = Global.USER_DATA.exp+"/"+Global.USER_DATA.levelMaxExp;
		// The integer fields are cast to float so the ratio keeps its fraction; for example,
		// 30/120 gives 0.25.
		expBar.value = (float)Global.USER_DATA.exp/(float)Global.USER_DATA.levelMaxExp;
		labCoin.text = Global.USER_DATA.gold+"";
		labGem.text = Global.USER_DATA.diamond+"";
		// At 5 or more energy, the label shows the count above 5 (7 shows 2), and no timer is
		// started.
		if (Global.USER_DATA.energy>=5)
		{
			labHreat.text =  (Global.USER_DATA.energy-5).ToString();
		}
		else
		{
			hreats.fillAmount = (float)Global.USER_DATA.energy/ 5f;
			// The difference is divided by 1000, so both times are in milliseconds: 90500 ms gives
			// 90 seconds, and a recovery time already past is clamped to 0.
			int totalSecond =(int)((Global.USER_DATA.nextRecoverEnegryTime - Global.USER_DATA.servertime)/1000);
			if (totalSecond<0)
				totalSecond = 0;
			TimeSpan ts = new TimeSpan(0,0,totalSecond);
			// TimeSpan formats as hh:mm:ss, and dropping the first three characters leaves mm:ss,
			// so 00:01:30 shows 01:30.
			labHreat.text = ts.ToString().Substring(3);
			TimerCountDown time = this.gameObject.AddComponent<TimerCountDown>();
			time.totalSeconds = (int)ts.TotalSeconds;
			time.OnChange +=TimeChange;
		}
		ReqSetting reqSet = new ReqSetting() ;
		reqSet.QueryPlayerInfo(FillMyInfo,Global.USER_DATA.id);

	}
	void Update ()
	{
		refreshTime -= Time.deltaTime;
		if (refreshTime<=0)
		{
			labCoin.text = Global.USER_DATA.gold+"";
			labGem.text = Global.USER_DATA.diamond+"";
			refreshTime = 1;
		}
	}
	void FillMyInfo(MyInfo myIfno)
	{
		PlayerExtra playerExtra = Global.playerExtra;
		labChapter.text = "[5d839a]"+"第"+playerExtra.playerExtend.maxFloor+ "层"+"[-]";
		labRanking.text = "[5d839a]"+"第"+"[-]"+"[008cd6]"+myIfno.pvpRank+"[-]"+"[5d839a]"+"名"+"[-]";
		labEvenWin.text = "[fdbe31]"+myIfno.maxConWin+"[-]"+"[5d839a]"+"连胜"+"[-]";
	}

	void TimeChange(TimeSpan ts,int totalSecond)
	{
		labHreat.text = ts.ToString().Substring(3);
	}

	public void ShopCoin()
	{
		new ShopController(this.gameObject,ShopType.COIN);
	}
	public void ShopGem()
	{
		new ShopController(this.gameObject,ShopType.GEM);
	}
	public void ShopHreat()
	{
		new ShopController(this.gameObject,ShopType.HEART);
	}

	public void ChangeName()
	{
		this.choosName.SetActive(true);
	}
	public void ChangeHead()
	{
		GameObject go = chooseHead.gameObject;
		ChangeHead change = go.GetComponent<ChangeHead>();
		change.Init();
		this.chooseHead.SetActive(true);
	}
	public void Close()
	{
		controller.DoMoveBack();
	}
}
