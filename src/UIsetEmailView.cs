/*
 * Email binding page of the settings window. ClickOK copies the three inputs into fields and
 * validates them in EventOK: an empty email, an empty password or a mismatched confirmation each
 * show a message and stop. A valid form sends the email and the MD5 of the password. On success,
 * updateBack saves an account record from the copied fields, and the message callback clears the
 * inputs and slides the page back out.
 */
using UnityEngine;

public class UIsetEmailView : MonoBehaviour {
		
	public  UISystemSettingView mainView;
	public UIInput inputName;
	public UIInput inputPw;
	public UIInput inputConfirm;
	private string  EmailName;
	private string  EmailPw;
	private string  EmailPwTwo;
	void Start () {		
	}	
	void Update () {			
	}	
	void EventOK()
	{
		if(inputName.value.Length == 0 || inputName.value == string.Empty)
		{
			GlobalManager.instance.messageController.Show("邮箱不能为空");			
			return;
		}
		if(inputPw.value.Length == 0 ||inputPw.value == string.Empty)
		{
			GlobalManager.instance.messageController.Show("密码不能为空");			
			return;
		}
		if(inputPw.value != inputConfirm.value)
		{
			GlobalManager.instance.messageController.Show("密码不一致");			
			return;
		}
		ReqLogin req = new ReqLogin();	
		string pw = Jump.Md5(inputPw.value);
		req.UpdateEmail(updateBack, inputName.value, pw);
	}
	
	/// <summary>
	/// Only a bind the server accepts saves the account, from the values taken in ClickOK.
	/// </summary>
	void updateBack(bool isSussce)
	{
		Debug.Log("updateBack---------"+isSussce);
		if(!isSussce)
		{
			GlobalManager.instance.messageController.Show("绑定邮箱失败！");
			return;
		}
		AccountBaseModel model = new AccountBaseModel();
		
		model.name = EmailName;
		// The password is hashed with the same Md5 call as the password sent in EventOK.
		model.password = Jump.Md5(EmailPw);
		model.method = AccountLoginType.fullLogin.ToString();
		AccountBaseModel.save(model);

		GlobalManager.instance.messageController.Show("绑定邮箱成功！",MessagerBack);		
	}
	void MessagerBack()
	{
		Clear();
		ClickOut();
	}
	void Clear()
	{
		inputName.value = string.Empty;
		inputPw.value = string.Empty;
		inputConfirm.value = string.Empty;
	}
	
	void ClickOK()
	{
		EmailName = inputName.value;
		EmailPw = inputPw.value;
		EmailPwTwo = inputConfirm.value;
		EventOK();
	}
	void ClickOut()
	{
		mainView.backParentMono(this.gameObject);
	}
}
