/*
 * Catches a single touch Began on mobile, or a left mouse-button release elsewhere, and raycasts
 * from the main camera. If the hit object carries a GameSkill, it runs that skill and returns
 * true.
 */
using UnityEngine;

public class ControlGameSkill : ControlBase {
	
	public override bool Excute (Stage stage){
		
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
			if (Input.touchCount == 1) {
				Touch touch = Input.GetTouch (0);		
				if (touch.phase == TouchPhase.Began) {
					Ray ray = Camera.main.camera.ScreenPointToRay (touch.position);
					RaycastHit hit;
					if (Physics.Raycast (ray, out hit)) {
						GameSkill gameSkill = hit.collider.gameObject.GetComponent<GameSkill>();
						if(gameSkill){
							gameSkill.Excute ();
							return true;
						}

						// A hit on an object without GameSkill returns false immediately; a miss
						// or no input reaches the final false.
						return false;
					}
				}
			}
		} else {
			if (Input.GetMouseButtonUp (0)) {
				Ray ray = Camera.main.camera.ScreenPointToRay (Input.mousePosition);
				RaycastHit hit;
				if (Physics.Raycast (ray, out hit)) {
					GameSkill gameSkill = hit.collider.gameObject.GetComponent<GameSkill>();
					if(gameSkill){
						gameSkill.Excute ();
						return true;
					}

					return false;
					
				}
			}
		}
		
		return false;
	}
}
