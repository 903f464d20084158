using UnityEngine;

public class Auto2DCameraSize : MonoBehaviour 
{
	// Use this for initialization
	void Awake ()
	{
		Camera.main.isOrthoGraphic = true;
		// Half the screen height, so one world unit spans one pixel; e.g. 768 gives 384.
		Camera.main.orthographicSize = Screen.height/2;
	}

}
