using UnityEngine;

/// <summary>
/// Holds the version label; it has no behaviour of its own.
/// </summary>
public class VersionView : MonoBehaviour {

	public UILabel lbversion;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
