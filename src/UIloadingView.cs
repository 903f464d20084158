using UnityEngine;

/// <summary>
/// Holds the two sprites that UILoading toggles; the prefab must assign both fields.
/// </summary>
public class UIloadingView : MonoBehaviour {

	public UISprite spLoading;
	public UISprite spMask;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
