using UnityEngine;

/// <summary>
/// Gift code page; an empty code is refused before any request.
/// </summary>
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
	/// <summary>
	/// The flag is not checked, so the success message shows whatever the callback passes.
	/// </summary>
	void GiftCodeBack(bool isDone)
	{
		GlobalManager.instance.messageController.Show("礼包领取成功！",messageBack);		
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
