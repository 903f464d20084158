/*
 * View for the settings panel prefab: the slider handler copies its value into Global.soundVolume,
 * and the back button asks the controller to move back. GetSounds sets the given volume on every
 * AudioSource component on this object.
 */
using UnityEngine;

public class UISetView : BaseView {
	
	public UISlider soundSlider;
	

	private Component[] components = null;
	private AudioSource tempSource = null;

	public override void InitView()
	{
	}

	public void SoundLisen()
	{
		Debug.Log("sound volume is"+soundSlider.value);
		Global.soundVolume = soundSlider.value;
	}

	public void BackBtnClick()
	{
		Debug.Log("back click");
		controller.DoMoveBack();
	}

	public void FeedBackBtnClick()
	{
		Debug.Log("feed back click");
	}

	public void QuestionBtnClick()
	{
		Debug.Log("question click");
	}

	public void AboutBtnClick()
	{
		Debug.Log("about click");
	}

	void GetSounds(float volume)
	{
		components = this.GetComponents(typeof(AudioSource));
		if (components.Length == 0)
			return;
		for (int i = 0; i < components.Length; i++)
		{
			tempSource = components[i] as AudioSource;
			tempSource.volume = volume;
		}
	}

	void OnDestory()
	{
	}
}
