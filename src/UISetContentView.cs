/*
 * Main page of the system settings: it shows role id, name and version, and mirrors the sound flag
 * in a label and a button sprite. Its click handlers send the player to UISystemSettingView for
 * the gift, feedback and email pages, or finish the panel. InitView subscribes SoundChange to the
 * global sound event and OnDestroy unsubscribes it, so the page tracks the flag only while it
 * exists.
 */
using UnityEngine;

public class UISetContentView : MonoBehaviour {
	public UILabel lbRoleID;
	public UILabel lbRoleName;
	public UILabel lbSoundState;		
	public UILabel lbVersion;
	public UISprite spSoundBtn;
	public UISystemSettingView mainView;

	void Start () {			
	}
	

	void Update () {		
	}
	
	public void InitView()
	{
		lbRoleID.text = Global.USER_DATA.id+"";
		lbRoleName.text = Global.USER_DATA.name+"";
		lbVersion.text = Global.version;
		// It is called once directly so the label is right before any event arrives.
		SoundChange();
		GlobalManager.instance.eventController.PushSoundChangeEvent += SoundChange;

		System.Collections.Generic.List<string> versions = new System.Collections.Generic.List<string>();
		versions.Add(Global.version);
		ReqSysDict reqSys = new ReqSysDict() ;
		reqSys.QueryConfigUpdate(back, versions);
	}
	void back(System.Collections.Generic.List<int>list)
	{
	}
	void SoundChange()
	{
		if (Global.sound) {
				lbSoundState.text = "游戏音乐:开";
				spSoundBtn.spriteName = "btn_close";
			} else {
				lbSoundState.text = "游戏音乐:关";
				spSoundBtn.spriteName = "btn_on";
			}
	}
	void ClickLoginOut()
	{
		Debug.Log("ClickLoginOut");
		// The logout event goes out and stored account data is cleared before the start screen
		// module is created and this settings panel is finished.
		GlobalManager.instance.eventController.sendPushLoginOutEvent();	
		
		AccountModel.Clear();
		
		AccountManager.instance.Clear();
		
		UIManager.instance.CreateFirstMoudle(new StartGameController());
		
		mainView.Finish();
	}


	void ClickSound()
	{
		Debug.Log("ClickSound");
		// This only flips the flag; this handler does not refresh the label itself.
		Global.sound = !Global.sound;		
	}
	void ClickGift()
	{
		Debug.Log("ClickGift");
		mainView.ToGiftView();
	}
	void ClickCustom()
	{
		Debug.Log("ClickCustom");
		mainView.ToCustom();
	}
	void ClickEmail()
	{
		mainView.ToEmail();
	}
	void ClickVersion()
	{
		Debug.Log("ClickVersion");
		Application.OpenURL("www.baidu.com");
	}
	void ClickBack()
	{
		Debug.Log("ClickBack");
		mainView.Finish();
	}
	void OnDestroy()
	{
		Debug.Log("SoundChange OnDestroy");
		GlobalManager.instance.eventController.PushSoundChangeEvent -= SoundChange;
	}	
}
