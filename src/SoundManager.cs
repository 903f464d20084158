/*
 * Keeps a list of registered AudioSources and plays or stops them all whenever the global sound
 * setting changes. Start subscribes to the sound-change event and applies the current setting at
 * once. It also loads button clips and named clips from Resources.
 */
using UnityEngine;
using System.Collections.Generic;
public class SoundManager : MonoBehaviour {
	public List <AudioSource>  sourceList ;

	private static SoundManager _instance;
	// Use this for initialization
	void Start () {
		GlobalManager.instance.eventController.PushSoundChangeEvent+=new EventController.delegate_soundChange(SoundChange);
		SoundChange ();
	}
	
	// Update is called once per frame
	void Update () {

	}
	public void addSound(AudioSource source)
	{
		sourceList.Add (source);
	}

	public void removeSound(AudioSource source)
	{
		sourceList.Remove (source);
	}

	public AudioClip getBtnSoundCommon()
	{
		// Loaded on every call without caching; "as AudioClip" gives null when the asset is
		// missing or is not a clip.
		AudioClip result = Resources.Load ("holdonSound/butten") as AudioClip;
		return result;
	}

	public AudioClip getBtnSoundStartGame()
	{
		AudioClip result = Resources.Load ("holdonSound/start_game_butten") as AudioClip;
		return result;
	}

	public AudioClip getSource(string sourceName)
	{
		AudioClip result = Resources.Load ("Sound/"+sourceName) as AudioClip;
		return result;
	}

	public bool GetCurState()
	{
		return Global.sound;
	}

	public void SoundChange() {
		if (Global.sound)
		{
			foreach (AudioSource audio in sourceList) 
			{
				// Null checks skip sources that were destroyed without being removed from the
				// list.
				if (audio != null) 
				{
					audio.Play();
				}
			}
		}
		else
		{
			foreach (AudioSource audio in sourceList) 
			{
				if (audio != null) 
				{
					audio.Stop();
				}
			}
		}
	}

	void OnDestory() {
		GlobalManager.instance.eventController.PushSoundChangeEvent-=new EventController.delegate_soundChange(SoundChange);
	}

	//单利实现
	public static SoundManager instance
	{
		get
		{
			// Looked up lazily by the GameObject name "SoundManager" and cached; if no such object
			// exists it returns null and searches again on the next access.
			if( _instance == null)
			{
				GameObject go = GameObject.Find("SoundManager");
				if(go == null)
				{
					Debug.Log(" SoundManager  can't  find  return  null  ");
				
				}
				else
				{
					_instance = go.GetComponent<SoundManager>();
				}
			}
			return _instance;
		}
	}

	
}
