/*
 * Runs the result screen after a failed or ended PvE stage. Start shows the dimmed capture and
 * spawns the word animation with type 4. In covers the screen and calls ShowResult. ShowResult
 * works out success, star count and score, builds three skill items and sends a signed
 * ReqBattle.Finish. The reply, GameFinish, builds Global.CURR_VITORYDATA, shows the level number
 * and stars, and enables the buttons. TryAgain checks energy and prices, sends ReqBattle.Start,
 * and StartBack loads a new PvE fight with the bought skills.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;
using System.Security.Cryptography;

public class UIDefeatView : BaseView {

	public UILabel lblCurLevel;
	private string littleStarDarkName = string.Empty;
	private string littleStarLightName = "star_samll";
	public UISprite spriteRecStar0;
	public UISprite spriteRecStar1;
	public UISprite spriteRecStar2;
	public UISprite spbestTip;
	public UISprite spTitle;
	public UITexture texture;
	public GameObject animationObj;
	public GameObject mainObj;
	private GameObject tempMask;
	private GameObject tempLoad;
	private bool isCanClick = false;

	public UIGrid grid;
	public UILabel lbInfo;
	private string strSkillNames = string.Empty;

	private int TotalGoldPrice;
	private int TotalDiamodPrice;
	private bool isSuccess;
	private int curSta;
	private int score;
	/// <summary>
	/// Read from the global when the component is created, so a later change to the global is not
	/// seen here.
	/// </summary>
	private VitoryData middleData = Global.CURR_GAMEENDMIDDLEDADA;
	private AchievementInStage achievement;
	private List<int> roleSkills;
	private List<ViewSKillItemV1> skillDefaults;

	private List<int> tempBlockerIdList = new List<int>();
	private List<int> tempItemList = new List<int>();
	private string achievementStr = string.Empty;

	void Start() {
		Jump.PlaySoundByType(0, gameObject);

		if (Global.GameEndCapture != null) {
			texture.mainTexture = Global.GameEndCapture;
			texture.color = new Color(0.3f, 0.3f, 0.3f, 1);
		}
		Global.GameEndCapture = null;

		GameObject wordobj = Resources.Load("PrefabLight/Moudle/Word/Prefab_Animation_word") as GameObject;
		GameObject instance = NGUITools.AddChild(UIManager.getGameObject(), wordobj);
		WordAnimation wordanimation = instance.transform.FindChild("word").GetComponent<WordAnimation>();
		// Type 4 and a reference back to this view are passed to the word animation.
		wordanimation.type = 4;
		wordanimation.defeatView = this;
	}

	public void In() {
		Jump.ShowLoadAndMask(gameObject, ref tempMask, ref tempLoad);
		mainObj.SetActive(true);
		ShowResult();
	}

	public override void InitView() {
	}

	/// <summary>
	/// Values 1 to 3 light that many stars; any other value except 0 changes nothing.
	/// </summary>
	public void ShowStarByNum(int num) {
		switch (num) {
		case 0:
			spriteRecStar0.gameObject.SetActive(false);
			spriteRecStar1.gameObject.SetActive(false);
			spriteRecStar2.gameObject.SetActive(false);
			spbestTip.gameObject.SetActive(false);
			// Each call with 0 hides the best-score tip and moves the title down 15 more units.
			spTitle.transform.localPosition -= new Vector3(0, 15, 0);
			break;
		case 1:
			spriteRecStar0.gameObject.SetActive(true);
			spriteRecStar1.gameObject.SetActive(false);
			spriteRecStar2.gameObject.SetActive(false);
			break;
		case 2:
			spriteRecStar0.gameObject.SetActive(true);
			spriteRecStar1.gameObject.SetActive(true);
			spriteRecStar2.gameObject.SetActive(false);
			break;
		case 3:
			spriteRecStar0.gameObject.SetActive(true);
			spriteRecStar1.gameObject.SetActive(true);
			spriteRecStar2.gameObject.SetActive(true);
			break;
		}

	}

	/// <summary>
	/// Unlike the PvP view, the button collider is not disabled here, so repeated taps rely on the
	/// cooldown in EventStartGame.
	/// </summary>
	void BtnClickEvent(GameObject obj) {
		Debug.Log(obj.name + " Click!");
		if (!isCanClick) {
			return;
		}
		Debug.Log(obj.name + " Click!");
		switch (obj.name) {
		case "TryAgain":
			EventStartGame();
			break;
		case "BackBtn":
			UIManager.instance.ToMoudle(typeof(SectionController).ToString(), null);
			break;
		default:
			break;
		}
	}

	void ShowResult() {
		Jump.bombNum = 0;
		achievement = Global.CURR_SECTIONDATA.stageCondition.achievementInStage;
		Jump.AchievementHandler(achievement, ref achievementStr, tempItemList, tempBlockerIdList);
		//-------------------向服务器发包
		ReqBattle battleReq = new ReqBattle();
		// Without middle data the run counts as a failure with 1 star and score 5000.
		if (middleData == null) {
			isSuccess = false;
			curSta = 1; //试探的 失败是1星
			score = 5000;
		}
		else {
			isSuccess = middleData.isSuccess;
			curSta = Jump.GetStar(middleData.getScore);
			Debug.Log("middleData score is:"+ middleData.getScore+"--" + curSta);
			score = middleData.getScore;
		}

		TimeSpan ts = DateTime.Now - Global.RECORDTIME;

		int frozenNum = 0;
		int bubbleBobNum = 0;
		List<int> skills = new List<int>();
		// The string is built left to right, so the item count, frozenNum and bubbleBobNum are
		// appended as digits. For example, id 42, 75 s, false, 1 star, score 5000 and 2 items give
		// "4275false15000200".
		string sign = Jump.Md5 (Global.BattleId + "" + (int)ts.TotalSeconds + "" + isSuccess.ToString ().ToLower () + "" + curSta + "" + score + "" + Global.ItemFromPacket.Count + frozenNum + "" + bubbleBobNum);
		Debug.Log ("-------"+Global.CURR_SECTIONDATA.defaultSkill.Count);
		// A section without the fight flag offers default skills 6 to 8. A fight section offers
		// the fighter's own skills followed by default skills 3 to 5.
		if((Global.CURR_SECTIONDATA.sectionType & SectionDefine.TYPE_FIGHT) == 0) {
			roleSkills = new List<int>();
			for (int i = 6; i < 9 ; i++)
			{
				roleSkills.Add(Global.CURR_SECTIONDATA.defaultSkill[i]);
			}
		}
		else {
			roleSkills = Global.CURR_STAGEUSERFIGHTERNFO.GetSkillsList();
			Debug.Log(roleSkills.Count+"-------------");
			for (int i = 3; i < 6 ; i++)
			{
				roleSkills.Add(Global.CURR_SECTIONDATA.defaultSkill[i]);
			}
		}
		
		List<UISkillItem> skillitems = UISkillItem.getItemsByIDs(roleSkills);
		skillDefaults = new List<ViewSKillItemV1>();
		for (int i = 0; i < 3; i++) {
			GameObject skillItemObj = NGUITools.AddChild(gameObject, (Resources.Load("PrefabLight/Moudle/PvP&PvESkillSeclet/Prefab_SkillItem") as GameObject));
			ViewSKillItemV1 item = skillItemObj.GetComponent<ViewSKillItemV1>();
			// A null entry becomes a locked slot with no callback, so it never changes the price
			// totals.
			if (skillitems[i] == null) {
				item.initViewLock();
			}
			else {
				item.InitView(skillitems[i], i, SkillItemCallBack);
			}
			
			
			
			skillDefaults.Add(item);
			skillItemObj.transform.parent = grid.transform;
		}
		grid.Reposition();
		
		lbInfo.text = UILevelIntroControl.ShowInfo();

		// Item ids from Global.ItemFromPacket are converted to ints and sent as the skills list of
		// the finish request.
		for (int i = 0; i < Global.ItemFromPacket.Count; i++)
		{
			skills.Add(Convert.ToInt32(Global.ItemFromPacket [i]));
		}

		battleReq.Finish(GameFinish, Global.BattleId, (int)ts.TotalSeconds, isSuccess, curSta, score, frozenNum, bubbleBobNum, 
		                 skills, achievementStr, achievement.bestCombo, Jump.bombNum, sign);
	}
	
	void GameFinish(BattleAward battleAward) {
		Jump.AddPlayerFailureCount ();
		animationObj.SetActive(true);
		tempMask.SetActive(false);
		tempLoad.SetActive(false);
		isCanClick = true;
		int recordStar = GlobalUtil.getMaxStar();
		int gold = battleAward.gold;
		
		if (isSuccess)
		{
			// On success, the stored best star count is kept if it is nonzero, otherwise the
			// current star count is used; on failure the record is 0.
			recordStar = (recordStar == 0 ? curSta : recordStar);
		}
		else
		{
			recordStar = 0;
		}
		
		Global.CURR_VITORYDATA = new VitoryData(isSuccess, 300, Global.CURR_SECTIONDATA.sectionId == 10, Global.CURR_SECTIONDATA.sectionId, curSta, recordStar,1,1.0f,gold);
		
		// Levels below 10 get a leading zero: 7 shows as "07" and 12 as "12".
		lblCurLevel.text = (Global.CURR_VITORYDATA.curLevel < 10 ? "0" + Global.CURR_VITORYDATA.curLevel : Global.CURR_VITORYDATA.curLevel + string.Empty);

		Debug.Log ("---------recordStar-" + GlobalUtil.getMaxStar ());
		
		// The stars shown come from GlobalUtil.getMaxStar(), not from recordStar.
		ShowStarByNum(GlobalUtil.getMaxStar());

		SectionData.ReSet();
	}

	/// <summary>
	/// An item's price is subtracted when it reports open and added when it reports select, so the
	/// totals follow the current selection.
	/// </summary>
	private void SkillItemCallBack(int index, UISkillItem item) {
		
		if (item.state == SkillItemState.open) {
			if (item.priceType == SkillPriceType.pve) {
				TotalGoldPrice -= item.gold;
				TotalDiamodPrice -= item.diamond;
			}
			else {
				TotalGoldPrice -= item.gold;
				TotalDiamodPrice -= item.diamond;
			}
		}
		if (item.state == SkillItemState.select) {
			if (item.priceType == SkillPriceType.pve) {
				TotalGoldPrice += item.gold;
				TotalDiamodPrice += item.diamond;
			}
			else {
				TotalGoldPrice += item.gold;
				TotalDiamodPrice += item.diamond;
			}
		}
		// The comma-terminated list of selected skill names is rebuilt on every toggle and sent
		// with the start request.
		strSkillNames = string.Empty;
		foreach (var skilldefault in skillDefaults) {
			if (skilldefault.item == null) {
				continue;
			}
			if (skilldefault.item.state != SkillItemState.select) {
				continue;
			}
			strSkillNames += skilldefault.item.Name;
			strSkillNames += ",";
			
		}
		
		
	}


	private List<int> getSelectList()
	{
		List<int> skills = new List<int>();
		foreach (var skilldefault in skillDefaults)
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

	/// <summary>
	/// Set for one second after a start request; codeDownOver, called through Invoke, clears it.
	/// </summary>
	private bool iscodedown=false;
	private void codeDownOver(){
		iscodedown = false;
	}

	void EventStartGame()
	{
		Debug.Log("-----------EventStartGame");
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
		// The funds checks run before the cooldown check, so a shortfall message still appears
		// during the cooldown.
		if(iscodedown){
			return;
		}
		iscodedown = true;
		Invoke ("codeDownOver", 1.0f);
		Debug.Log("-----------EventStartGame");
		int frientid = Global.CURR_STAGEUSERFIGHTERNFO.friendId;
		Debug.Log("-----------EventStartGame"+Global.CURR_SECTIONDATA.chapterId);
		Debug.Log("-----------EventStartGame"+Global.CURR_SECTIONDATA.sectionId);
		Debug.Log("-----------EventStartGame"+frientid);
		Debug.Log("-----------EventStartGame"+TotalGoldPrice);
		Debug.Log("-----------EventStartGame"+TotalDiamodPrice);
		Debug.Log("-----------EventStartGame"+strSkillNames);
		
		ReqBattle req = new ReqBattle();
		// The request carries the current chapter, section, friend id, both price totals and the
		// selected skill names; StartBack handles the reply.
		req.Start(StartBack,Global.CURR_SECTIONDATA.chapterId, Global.CURR_SECTIONDATA.sectionId, frientid,
		          TotalGoldPrice, TotalDiamodPrice,strSkillNames);
	}
	
	void StartBack(long num)
	{
		Debug.Log("-----------StartBack" + num);
		Global.BattleId = num;
		// The bought skills are stored and the start time is reset before the PvE loading
		// controller is created.
		SectionData.SetUserBuySkill(getSelectList());
		Global.RECORDTIME = DateTime.Now;
		new FightingBeforeLoadingController(FightingType.PVE);
	}
}
