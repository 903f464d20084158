/*
 * Returns true when a single touch Began on mobile, or a left mouse-button release elsewhere,
 * raycasts onto an object carrying BtnPower. It does nothing else to that object or the stage. No
 * input, a miss, or a hit without BtnPower gives false.
 */
using UnityEngine;

public class ControlPowerBotton : ControlBase {
	
	public override bool Excute (Stage stage){
		
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
			if (Input.touchCount == 1) {
				Touch touch = Input.GetTouch (0);		
				if (touch.phase == TouchPhase.Began) {
					Ray ray = Camera.main.camera.ScreenPointToRay (touch.position);
					RaycastHit hit;
					// The raycast uses no layer mask, so the nearest collider of any layer decides
					// the result.
					if (Physics.Raycast (ray, out hit)) {
						BtnPower btnPower = hit.collider.gameObject. GetComponent<BtnPower>();
						if(btnPower){
							return true;
						}
					}
				}
			}
		} else {
			if (Input.GetMouseButtonUp (0)) {
				Ray ray = Camera.main.camera.ScreenPointToRay (Input.mousePosition);
				RaycastHit hit;
				if (Physics.Raycast (ray, out hit)) {
					BtnPower btnPower = hit.collider.gameObject. GetComponent<BtnPower>();
					if(btnPower){
						return true;
					}
					
				}
			}
		}
		
		return false;
	}
}
