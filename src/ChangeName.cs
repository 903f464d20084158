/*
 * Lets the player type or randomly generate a new name and submits it, reporting progress and the
 * result through the shared mask. A successful reply copies the input into the name label and
 * hides the panel. Empty input and every reply end with a one-second timer that calls HideMask.
 */
using UnityEngine;

public class ChangeName : MonoBehaviour {
	public UIInput inputName;
	public PerInfoMask mask;
	public UILabel labName;
	public void RandomName()
	{
		StartGameNameFont nameFont = new StartGameNameFont() ;
		inputName.value = nameFont.getNameByRandom();
	}	
	public void ButtonOk()
	{
		if (!string.IsNullOrEmpty(inputName.value))
		{
			ReqSetting reqSetting = new ReqSetting();
			reqSetting.UpdateUserName(IsSucceed,inputName.value);
			mask.Info = "现在在请求更改";
			mask.Show();
		}
		else
		{
			mask.Info = "名字不能为空";
			mask.Show();
			TimerCountDown time = mask.gameObject.AddComponent<TimerCountDown>();
			time.totalSeconds = 1;
			time.OnOver += HideMask;
		}
	}
	public void IsSucceed(bool flag)
	{
		if (flag==true)
		{
			mask.Info = "更改成功！";
			// This uses the input's value at reply time, not at submit time.
			labName.text = inputName.value;
			this.gameObject.SetActive(false);
		}
		else
		{
			mask.Info = "更改失败！";
		}
		TimerCountDown time = mask.gameObject.AddComponent<TimerCountDown>();
		time.totalSeconds = 1;
		time.OnOver += HideMask;

	}
	public void HideMask()
	{
		TimerCountDown time = mask.gameObject.GetComponent<TimerCountDown>();
		if (time!= null)
		{
			time.OnOver -= HideMask;
			Destroy(time);
		}
		mask.Hide();
	}
	public void ButtonCancel()
	{
		Close();
	}
	public void Close()
	{
		this.gameObject.SetActive(false);
	}
}
