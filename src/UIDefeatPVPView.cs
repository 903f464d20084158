/*
 * Runs the PvP result screen. Start plays a sound and spawns the word animation with type 1 and a
 * reference back to this view. In covers the screen with a mask and loader and calls ShowResult.
 * ShowResult signs the result and sends it with ReqPVP.Finish, shows the opponent's name, rank and
 * head, and builds three skill items. PVPFinish, the server reply, removes the mask, stores both
 * players' data in Global.pvpResultData and enables clicks. After that, TryAgain checks energy and
 * prices against the user's funds, requests a new battle, and StartBack starts loading the PvP
 * fight.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;
using System.Collections.Generic;

public class UIDefeatPVPView : BaseView
{
	public UITexture texture;
	public UISprite headSprite;
	public UILabel lblName;
	public UILabel lblScore;
	public GameObject animation;
	public GameObject mainObj;

	private GameObject tempMask;
	private GameObject tempLoad;
	/// <summary>
	/// Stays false until PVPFinish runs, so the buttons do nothing before the server reply arrives.
	/// </summary>
	private bool isCanClick = false;
	public UILabel lbName;
	public UILabel lbRank;
	public UISprite spHead;
	public UIGrid grid;
	public GameObject SkillItem;
	private PVPFighterModel model;
	private List<ViewSKillItemV1> itemSkills;
	private bool isSuccess;
	private AchievementInStage achievement;
	private int TotalGoldPrice;
	private int TotalDiamodPrice;
	/// <summary>
	/// Set while a start request is on its one-second cooldown; it blocks repeated TryAgain
	/// requests.
	/// </summary>
	private bool iscodedown=false;
	
	private List<int> tempBlockerIdList = new List<int>();
	private List<int> tempItemList = new List<int>();
	private string achievementStr = string.Empty;
	private string strSkillNames = string.Empty;
	
	
	void Start()
	{
		Jump.PlaySoundByType(0, gameObject);
		
		GameObject wordobj = Resources.Load("PrefabLight/Moudle/Word/Prefab_Animation_word") as GameObject;
		GameObject instance = NGUITools.AddChild(UIManager.getGameObject(), wordobj);
		WordAnimation wordanimation = instance.transform.FindChild("word").GetComponent<WordAnimation>();
		wordanimation.type = 1;
		wordanimation.defeatPVPView = this;
	}
	
 	public void In()
	{
		Jump.ShowLoadAndMask(this.gameObject, ref tempMask, ref tempLoad);
		mainObj.SetActive(true);
		ShowResult();
	}

	public override void InitView()
	{
		if (Global.GameEndCapture != null)
		{
			texture.mainTexture = Global.GameEndCapture;
			// The captured end-of-game picture is shown at 30% brightness, and the global is
			// cleared so it is shown only once.
			texture.color = new Color(0.3f, 0.3f, 0.3f, 1);
		}
		Global.GameEndCapture = null;
	}
	
	void BtnClickEvent(GameObject obj)
	{
		if(!isCanClick)
		{
			return;
		}
		
		// The button's collider is turned off before the action runs, so a second tap cannot reach
		// it.
		obj.GetComponent<BoxCollider>().enabled = false;
		Jump.PlaySoundByType(0, gameObject,true);
		Debug.Log(obj.name);
		switch (obj.name) {
		case "TryAgain":
			EventStartGame();
			// If a request was sent, iscodedown is now true and the button stays disabled. An
			// early return for missing energy, gold or diamonds leaves iscodedown false and
			// re-enables the button.
			obj.GetComponent<BoxCollider>().enabled = !iscodedown;
			break;
		case "BackBtn":
			UIManager.instance.ToMoudle(typeof(ListController).ToString(), null);
			break;
		default:
			break;
		}
	}


	private List<int> getSelectList()
	{
		List<int> skills = new List<int>();
		foreach (var skilldefault in itemSkills)
		{
			if (skilldefault.item == null)
			{
				continue;
			}
			if (skilldefault.item.state != SkillItemState.select)
			{
				continue;
			}
			skills.Add(skilldefault.item.skill.id);
		}
		return skills;
	}

	void ShowResult()
	{
		Jump.bombNum = 0;
		achievement = Global.pvpData.achievementInStage;
		Jump.AchievementHandler(achievement, ref achievementStr, tempItemList, tempBlockerIdList);

		Debug.Log("send is:" + achievementStr);
		//-------------------向服务器发包
		TimeSpan ts = DateTime.Now - Global.RECORDTIME;
		isSuccess = Global.pvpResultData.isSuccess;
		
		int battleStar = isSuccess ? 1 : 0;
		int battleScore = isSuccess ? 1 : 0;
		
		// The signed string joins battle id, whole seconds since RECORDTIME, lowercase success,
		// star and score. For example, id 42, 75 s and a win give the MD5 of "4275true11".
		string sign = Jump.Md5 (Global.BattleId + "" + (int)ts.TotalSeconds + "" + isSuccess.ToString ().ToLower () + "" + battleStar + "" + battleScore + "");
		
		ReqPVP req = new ReqPVP();
		req.Finish(PVPFinish, Global.BattleId, (int)ts.TotalSeconds, isSuccess, battleStar, battleScore,achievementStr, achievement.bestCombo, Jump.bombNum, sign);
		model = UISkillForPvPView.model;
		if (model != null)
		{
			// Opponent names longer than six characters are cut to their first six, for example
			// "Longname1" becomes "Longna".
			lbName.text=model.opp_name.Length>6?model.opp_name.Substring(0,6):model.opp_name;
			
			lbRank.text=model.player.rank.ToString();//对手的排名
			spHead.spriteName="picture_"+model.opp_head;//对手的头像
		}
		else
		{
			Debug.Log("--------------model is null");
			// With no model, the result has already been sent but no skill items are built.
			return;
		}
		itemSkills = new List<ViewSKillItemV1>();
		List<UISkillItem> skillitems = UISkillItem.getItemsByIDsForPvP(model.mySkillList);
		// Exactly three items are created from skillitems, which are looked up from the player's
		// PvP skill ids.
		for (int i = 0; i < 3; i++)
		{
			GameObject skillItemObj = NGUITools.AddChild(gameObject, SkillItem);
			ViewSKillItemV1 item=skillItemObj.GetComponent<ViewSKillItemV1>();
			item.InitView(skillitems[i],i,SkillItemCallBack);
			itemSkills.Add(item);
			skillItemObj.transform.parent = (grid.transform);
			
		}
		grid.Reposition();



	}

	private void SkillItemCallBack(int index, UISkillItem item)
	{
		// The item's new state decides the change: open subtracts its price and select adds it.
		// Selecting and then deselecting a 100-gold item returns TotalGoldPrice to its starting
		// value.
		if (item.state == SkillItemState.open)
		{
			if (item.priceType == SkillPriceType.pve)
			{
				TotalGoldPrice -= item.gold;
				TotalDiamodPrice -= item.diamond;
			}
			else
			{
				TotalGoldPrice -= item.gold;
				TotalDiamodPrice -= item.diamond;
			}
		}
		if (item.state == SkillItemState.select)
		{
			if (item.priceType == SkillPriceType.pve)
			{
				TotalGoldPrice += item.gold;
				TotalDiamodPrice += item.diamond;
			}
			else
			{
				TotalGoldPrice += item.gold;
				TotalDiamodPrice += item.diamond;
			}
		}
		// The names of all selected items are rebuilt from scratch, each followed by a comma, for
		// example "A,B,".
		strSkillNames = string.Empty;
		foreach (var skilldefault in itemSkills)
		{
			if (skilldefault.item != null && skilldefault.item.state == SkillItemState.select)
			{
				strSkillNames += skilldefault.item.Name;
				strSkillNames += ",";
			}

		
		}
	}


	void PVPFinish(PVPBattleAward award)
	{
		tempMask.SetActive(false);
		tempLoad.SetActive(false);
		isCanClick = true;
		Global.getGold = award.gold;
		// Index 0 holds the user's data and index 1 the enemy's; DefeatPvPAnimation reads index 1.
		Global.pvpResultData.playerDatas = new PlayerData[2];
		PlayerData data1 = new PlayerData(Global.pvpData.userFighterInfo.head, award.selfScore, Global.pvpData.userFighterInfo.name);
		PlayerData data2 = new PlayerData(Global.pvpData.stageAiFighterInfo.head, award.enemyScore, Global.pvpData.stageAiFighterInfo.name);
		Global.pvpResultData.playerDatas[1] = data2;
		Global.pvpResultData.playerDatas[0] = data1;
		
		animation.SetActive(true);
		try 
		{
			SectionData.ReSet();
		} catch (Exception) {
			
		}
	}

	void EventStartGame()
	{
		// Checks run in this order: energy, then gold, then diamonds; each shortfall shows its own
		// message code.
		if (Global.USER_DATA.energy <= 0)
        {
            ServerListenerView.ShowMoneyNotEnoughtByStatic("30002");
            return;
        }
        if (TotalGoldPrice > Global.USER_DATA.gold)
        {
            ServerListenerView.ShowMoneyNotEnoughtByStatic("10007");
            return;
        }
        if (TotalDiamodPrice > Global.USER_DATA.diamond)
        {
            ServerListenerView.ShowMoneyNotEnoughtByStatic("10009");
            return;
        }
		if(iscodedown || model == null){
			return;
		}
		iscodedown = true;
		// Starts the one-second cooldown; codeDownOver clears it.
		Invoke ("codeDownOver", 1.0f);
		int frientid = Global.CURR_STAGEUSERFIGHTERNFO.friendId;
		ReqPVP req = new ReqPVP();
		req.Start(StartBack, model.opp_id,TotalGoldPrice, TotalDiamodPrice,strSkillNames);
	}
	
	void codeDownOver(){
		iscodedown = false;
	}

	void StartBack(long num)
	{
		Global.BattleId = num;
		Global.RECORDTIME = DateTime.Now;
		Debug.Log(Global.Stage_Type);
		// The selected skill ids are stored before the fight loads, together with the new battle
		// id and start time.
		PVPData.SetPVPPlayerSkill(getSelectList());
		new FightingBeforeLoadingController(FightingType.PVP);
	}
}
