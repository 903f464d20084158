/*
 * Feedback page of the settings window. ClickSend posts the server id, player id, nickname and
 * typed text as a form in a coroutine, then parses the JSON reply. A network error is shown as a
 * message. A success flag equal to "true" shows a message whose callback slides the page back out.
 */
using UnityEngine;
using System.Collections;
using LitJson;

public class UISetCustomView : MonoBehaviour {
	public UIInput input;
	WWW www;
	WWWForm form;
	public UISystemSettingView mainView;
	// Use this for initialization
	void Start () {		
	}	

	void Update () {		
	}	
	void sendToCustom()
	{
		StartCoroutine(WaitForFeedbackRequest());
	}
	IEnumerator WaitForFeedbackRequest()
	{
		AccountModel model = AccountModel.getModel();
		
		form = new WWWForm();
		form.AddField("serverId", model.serverId);
		form.AddField("playerId", Global.USER_DATA.id+"");
		form.AddField("nickName", Global.USER_DATA.name);
		form.AddField("info",input.value);
		string url="http://feedback.example:8980/feedback.do?method=submitFeedback";
		
		www = new WWW (url, form);
		// Yielding the WWW suspends the coroutine until the request finishes.
		yield return www;
		if (www.error != null)
		{
			GlobalManager.instance.messageController.Show("提交失败："+www.error);
		}
		else
		{
			JsonData result = JsonMapper.ToObject(www.text);
			string status = result["success"].ToString();
			if (status == "true")
			{	
				 GlobalManager.instance.messageController.Show("提交成功，请耐心等待GM回复",messagerBack);
			}
			
		}
		
		
	}

	void messagerBack()
	{
		mainView.backParentMono(this.gameObject);
	}

	void ClickWebPage()
	{
		Debug.Log("ClickWebPage");
		Application.OpenURL("www.baidu.com");
	}
	
	void ClickSend()
	{
		Debug.Log("ClickSend");
		sendToCustom();
	}
	
	void ClickBack()
	{
		Debug.Log("ClickBack");
		mainView.backParentMono(this.gameObject);
	}
	
	
}
