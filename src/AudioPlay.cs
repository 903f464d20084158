using UnityEngine;

public class AudioPlay : MonoBehaviour {
	private	AudioSource auds;
	public	string	soundFile="";
	public	bool	loop=false;
	// Use this for initialization
	void Start () {
		// With sound off, the object removes itself before any clip loads.
		if(!Global.sound)		//如果关音效
		{
			Destroy(base.gameObject);
			return ;
		}
		AudioClip audioClip = Resources.Load("holdonSound/"+soundFile) as AudioClip;
	
		// Needs an AudioSource on the same object.
		auds = base.gameObject.GetComponent<AudioSource>();
		auds.clip=audioClip;
		auds.loop=loop;
		auds.Play();
	
	}
	
	// Update is called once per frame
	void Update () {
		if(!Global.sound)		//如果关音效
		{
			return ;
		}
		// A one-shot sound destroys its object once it finishes playing.
		if(!auds.isPlaying && !loop)
		{
			Destroy(base.gameObject);
		}
	}
}
