/*
 * Gift code page of the settings window. ClickOK rejects an empty code with a message, and
 * otherwise sends it to the server. GiftCodeBack shows success or failure, and only a success
 * message carries a callback that slides the page back out.
 */
using UnityEngine;

public class UISetGiftView : MonoBehaviour {

	public UIInput inputCode;
  	public UISystemSettingView mainView;
   void Start () {		
	}	
   void Update () {		
	}	
   public void InitView()
   {

   }
   void EventGiftCode()
   {
	if(inputCode.value.Length==0 || inputCode.value == string.Empty)
	{
		GlobalManager.instance.messageController.Show("内容不能为空");	
			return;
	}
	ReqSetting req = new ReqSetting();
	req.GiftCode(GiftCodeBack, inputCode.value);
   }
	void GiftCodeBack(bool isDone)
	{
		GlobalManager.instance.messageController.Show(isDone ? "礼包领取成功！" : "礼包领取失败！",isDone ? (System.Action)messageBack : null);		
	}
	void messageBack()
	{
		mainView.backParentMono(this.gameObject);
	}
	void ClickOK()
	{
		EventGiftCode();
		Debug.Log("ClickOK");
	}
	void ClickOut()
	{
		Debug.Log("ClickOut");
		mainView.backParentMono(this.gameObject);
	}
}
