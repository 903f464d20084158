/*
 * Makes a collider act as a button. Each frame it raycasts the pointer against this object's own
 * layer, and when the hit collider is colloder it raises OnPointEvent and spawns a "click" effect.
 * On Android and iPhone, with one touch, the object shrinks to 90% on Began and is restored on
 * Ended, and the event fires on Ended. On other platforms only a left mouse-button release fires.
 */
using UnityEngine;

public class ButtonBase : MonoBehaviour {

	public delegate void EventHandle(ButtonBase button);
	public event EventHandle OnPointEvent;
	
	public tk2dSprite tk2dSp;

	public Collider colloder;
	LayerMask layerMask;
	GameObject goClick;
	Vector3 v3Scale = new Vector3(0.9f,0.9f,1);
	Vector3 v3Resume = new Vector3(1,1,1);
	void Start () {
		// Limiting the mask to this object's layer means objects on other layers cannot intercept
		// the ray.
		layerMask = 1<< gameObject.layer;

		GameTool.LoadPrefabAsGameObject (ref goClick, "click", null);
		Destroy (goClick);
	}

	void ShowClick()
	{
		GameTool.LoadPrefabAsGameObject (ref goClick, "click", null);
		goClick.transform.position = transform.position + new Vector3 (0, 0, -30);
		// The effect sits 30 units toward the camera from the button and is removed after two
		// seconds.
		Destroy (goClick, 2);
	}

	public void Update(){
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {

			if (Input.touchCount == 1) {
				Touch touch = Input.GetTouch (0);
				Ray ray = Camera.main.camera.ScreenPointToRay (touch.position);
				RaycastHit hit;
				// Both phases act only while the ray hits colloder, so a touch that ends elsewhere
				// leaves the scale at 0.9.
				if (Physics.Raycast (ray, out hit, Mathf.Infinity, layerMask.value) && hit.collider == colloder) {
					if (touch.phase == TouchPhase.Began) {
						gameObject.transform.localScale = v3Scale;
					} else if (touch.phase == TouchPhase.Ended) {
						gameObject.transform.localScale = v3Resume;
						if(OnPointEvent!=null){
							OnPointEvent(this);
						}
						ShowClick();
					}
				}
			}

			
		} else {
			if (Input.GetMouseButtonUp (0)) {
				Ray ray = Camera.main.camera.ScreenPointToRay (Input.mousePosition);
				RaycastHit hit;
				if (Physics.Raycast (ray, out hit, Mathf.Infinity, layerMask.value) && hit.collider == colloder) {
					if(OnPointEvent!=null){
						OnPointEvent(this);
					}
					ShowClick();
				}
			}
		}
	}

}
