/*
 * Main menu panel. It creates one role view per model and keeps the carousel, the role-head strip,
 * the stat bars, the skills and the buy button in step with the selected role. Button clicks go to
 * the controller or open other modules. InitView subscribes to the global mail, mission,
 * achievement and player info events, and OnDestroy unsubscribes them. Each InitData rebuilds the
 * role views from scratch.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class UIMainMenuView : BaseView {

	public GameObject itemParent;

	public GameObject btnRoleBuy;
	public UILabel lbRolePrice;
	public UILabel lbRolePriceAready;
	public GameObject goRolePriceCoin;
	public GameObject goRolePriceDiamond;
	public UILabel lbRoleName;
	public UILabel lbRoleDesc;

	public GameObject prefab_gofinger;
	private FingerGestures gofinger;

	private PushDefault pushDefault;

	private MyInvokeRepeate myRe;
	public MainMenu_RoleItem_Manager mgrRoleItem;
	public MainMenu_SkillItem_Manager mgrSkillItem;

	public UISprite spriteNewAchievement;
	public UISprite spNewMailTip;
	public UISprite spNewMissionTip;

	private List<UIRoleSelectItemView> listRole;
	public ToItemSelectHelper selectHelper;

	public UIProgressBar progressATK;
	public UIProgressBar progressHP;
	public UIProgressBar porgressPOW;

	public UISprite spBtnLeftBg;
	public UISprite spBtnLeftContent;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Instantiates the finger-gesture prefab only to run its initializer. It keeps the
	/// FingerGestures that initializer returns and destroys the prefab instance. OnDestroy later
	/// destroys the kept gesture object.
	/// </summary>
	public override void InitView(){
		UIManager.instance.CreateTopMoudle (base.gameObject);

		//finger
		GameObject fingerObj= (GameObject)GameObject.Instantiate (prefab_gofinger);

		FingerGesturesInitializer initializer = fingerObj.GetComponent<FingerGesturesInitializer>();


		this.gofinger = initializer.initView ();
		Destroy (initializer.gameObject);

		GlobalManager.instance.eventController.PushNewMailEvent += RefreshIcon;
		GlobalManager.instance.eventController.PushMissionFinishEvent += RefreshIcon;
		GlobalManager.instance.eventController.PushPlayerInfoEvent += UserDataChange;
		GlobalManager.instance.eventController.PushNewAchievementEvent += RefreshIcon;

		if(ExcitingActivitiesController.CheckAutoAppear()){
			UIManager.instance.NextMoudleForNewWin(new ExcitingActivitiesController());
			ExcitingActivitiesController.CheckAutoAppearOpen();
		}
	}

	/// <summary>
	/// Order matters here: buildRoleView replaces listRole and resets selectHelper to index 0, and
	/// only then does changeIndex move it to index. index must be within models.
	/// </summary>
	public void InitData(List<UIRoleModel> models , int index) {


		buildRoleView (models, index);

		
		selectHelper.changeIndex (index);
		changeValue (models [index]);
		listRole [index].show (null);

		this.mgrRoleItem.InitView (models, ChangeRoleBack, index);

		RefreshIcon();


	}

	/// <summary>
	/// Used by both the carousel and the head strip, so every selection goes through the
	/// controller, which then updates all three views.
	/// </summary>
	public void ChangeRoleBack(int index){
		_controller.EventRoleTurn (index);
	}

	/// <summary>
	/// Matches the event's argument shape; the list itself is ignored.
	/// </summary>
	private void RefreshIcon(List<int> list){
		UnityEngine.Debug.Log ("--RefreshIcon");
		RefreshIcon ();
	}

	private void RefreshIcon(){
		spNewMailTip.gameObject.SetActive(Global.isNewMail); 
		spriteNewAchievement.gameObject.SetActive (Global.IsHaveNewAchievement);
		this.spNewMissionTip.gameObject.SetActive (Global.isNewMission);
	}

	/// <summary>
	/// Destroys the previous role views before creating new ones, so repeated calls do not stack
	/// views. Each new view is moved under itemParent and placed at its local origin.
	/// </summary>
	private void buildRoleView(List<UIRoleModel> list,int index){
		if (listRole != null) {
			foreach(UIRoleSelectItemView item in listRole){
				Destroy(item.gameObject);
			}

		}

		listRole = new List<UIRoleSelectItemView>();
		
		for (int i = 0; i < list.Count; i++) {
			GameObject go = NGUITools.AddChild(base.gameObject,Resources.Load("PrefabLight/Moudle/UIMainMenu/Prefab_RoleSelectItem") as GameObject);
			UIRoleSelectItemView item = go.GetComponent<UIRoleSelectItemView>();
			
			item.InitView(list[i]);
			item.transform.parent = itemParent.transform;
			item.transform.localPosition = Vector3.zero;
			listRole.Add(item);
		}

		selectHelper.InitView (listRole, ChangeRoleBack);

	}


	public void changeValue(UIRoleModel curRoleModel){
		// Below Global.PVP_LEVEL the arena button gets grey sprites, and ClickArena also refuses
		// to proceed below that level.
		if (Global.USER_DATA.level < Global.PVP_LEVEL) {
			spBtnLeftBg.spriteName = "btn_05_grey";
			spBtnLeftContent.spriteName = "arena_off";
		} else {
			spBtnLeftBg.spriteName = "btn_04";
			spBtnLeftContent.spriteName = "arena";
		}

		// Stats are scaled against 300: an ATK of 150 gives a bar value of 0.5.
		progressATK.value = curRoleModel.roleInfo.ATK/300f;
		AutoProgressBar.AutoUp (progressATK);

		progressHP.value = curRoleModel.roleInfo.HP/300f;
		AutoProgressBar.AutoUp (progressHP);

		porgressPOW.value = curRoleModel.roleInfo.POW/300f;
		AutoProgressBar.AutoUp (porgressPOW);

		this.lbRoleName.text = curRoleModel.roleInfo.name;
		// Turns literal backslash-n sequences in the description into real line breaks.
		lbRoleDesc.text = curRoleModel.roleInfo.desc.Replace("\\n","\n");

		this.mgrSkillItem.InitView (curRoleModel.skill);

		// Model id 8 never shows a buy button. A locked model shows its price in diamonds when
		// unlockDiamond is above 0 and in gold otherwise. An unlocked model shows the bought label
		// instead.
		if (curRoleModel.id == 8) {
						this.btnRoleBuy.SetActive (false);
		} else if (curRoleModel.isLock) {
						this.btnRoleBuy.SetActive (true);
						this.lbRolePrice.gameObject.SetActive (true);
						this.lbRolePriceAready.gameObject.SetActive (false);
						if (curRoleModel.unlockDiamond > 0) {
								goRolePriceCoin.SetActive (false);
								goRolePriceDiamond.SetActive (true);
								lbRolePrice.text = curRoleModel.unlockDiamond + "";
						} else {
								goRolePriceCoin.SetActive (true);
								goRolePriceDiamond.SetActive (false);
								lbRolePrice.text = curRoleModel.unlockGold.ToString ();
						}
		} else {
			this.btnRoleBuy.SetActive (false);
			this.lbRolePrice.gameObject.SetActive (false);
			goRolePriceCoin.SetActive (false);
			goRolePriceDiamond.SetActive (false);
			this.lbRolePriceAready.gameObject.SetActive (true);

			this.lbRolePriceAready.text = "已经购买";
		}
	}

	/// <summary>
	/// Stores the current model's fighter info for the user's level and saves the model id under
	/// CurrFighter.
	/// </summary>
	public void SetSelectRoleInfo(){
		Global.CURR_STAGEUSERFIGHTERNFO = SectionData.GetUserFighterInfo(_controller.curModel.id, Global.USER_DATA.level);
		PlayerPrefs.SetInt ("CurrFighter", _controller.curModel.id);
	}

	private UIMainMenuController _controller{
		get{
			return (UIMainMenuController)controller;
		}
	}

	//======onclik

	private void ClickIsland()
	{
		// A locked role only shows a message; nothing else happens.
		if (_controller.curModel.isLock) {
			GlobalManager.instance.messageController.Show("角色未解锁");
			return;
		}
		
		SetSelectRoleInfo ();
		Global.Stage_Type = Global.Stage_TypePVE;
		Global.CHAPTER_DATA = new List<SectionDefine> ();
		StartCoroutine(LoadingSection());

	}

	/// <summary>
	/// Creates the loading controller, waits three seconds, then moves on to the section module.
	/// </summary>
	private IEnumerator LoadingSection(){
		new LoadingSectionController();
		yield return new WaitForSeconds(3);
		UIManager.instance.NextMoudle(new SectionController());
	}
	
	private void EventBuyRole(){

		ReqFighter req = new ReqFighter();
		// The result comes back through BuyRoleBack, which hands the fighter to the controller to
		// refresh the models and selection.
		req.UnlockFighter(BuyRoleBack,_controller.curModel.id);
	}
	
	private void BuyRoleBack(PlayerFighter fighter){
		 _controller.EventAfterBuyRole (fighter);
	}

	private void UserDataChange(Player player){
		_controller.EventPlayInfoChange();
	}

	private void ClickArena()
	{
		if (_controller.curModel.isLock) {
			GlobalManager.instance.messageController.Show("角色未解锁");
			return;
		}

		if(Global.USER_DATA.level < Global.PVP_LEVEL){
			GlobalManager.instance.messageController.Show("等级不足");
			return;
		}

		SetSelectRoleInfo ();
		Global.Stage_Type = Global.Stage_TypePVP;
		UIManager.instance.NextMoudle(new ListController());
	}

	private void ClickBuyRole(){
         if(_controller.curModel.isLock){
	
		EventBuyRole(); 
         }
	}

	private void ClickIconCup()
	{
        UINoOpen.Ins.Open();
	}

	private void ShowEmail()
	{
		UIManager.instance.NextMoudleForNewWin (new NewUIEmailControl ());
	}

    void OnDestroy(){
    	if(gofinger != null){
    		Destroy(gofinger.gameObject);
    	}

		GlobalManager.instance.eventController.PushPlayerInfoEvent -= UserDataChange;
		
		GlobalManager.instance.eventController.PushNewMailEvent -= RefreshIcon;
		
		GlobalManager.instance.eventController.PushNewAchievementEvent -= RefreshIcon;

		GlobalManager.instance.eventController.PushMissionFinishEvent -= RefreshIcon;
    }

	private void ClickTrophy()
	{
		UIManager.instance.NextMoudleForNewWin (new UIAchievementControl ());
		// Clears the new-achievement flag; the tip sprite changes only the next time RefreshIcon
		// runs.
		Global.IsHaveNewAchievement = false;
	}

	private void ClickUsual(){

		SetSelectRoleInfo ();
		Global.Stage_Type = Global.Stage_TypePVP;

		// The task window receives the current role model before it opens.
		UITaskController controller = new UITaskController ();
		controller.SetRoleModel (_controller.curModel);
		UIManager.instance.NextMoudleForNewWin (controller);
	}

	private void ClickHelp()
	{
		new SkillInfoController (this.gameObject);
	}

	private void ClickMusic()
	{

		new UISystemSettingController();
	}

	private void ClickActivity()
	{
		UIManager.instance.NextMoudleForNewWin (new ExcitingActivitiesController ());
	}
}
