using UnityEngine;

public class AutoRotate : MonoBehaviour {

    private float speed = 20f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Rotates about the Z axis at speed degrees per second, so the spin rate does not depend
        // on frame rate.
        transform.Rotate(0f, 0f, speed * Time.deltaTime);
	}
}
