/*
 * Detects a shake. Each call compares the accelerometer reading with the previous call's and
 * returns true when any axis rose by more than 0.8. The first call compares against zero.
 */
using UnityEngine;


public class ControlBigShot : ControlBase {
	float oldX;
	float oldY;
	float oldZ;
	
	float newX;
	float newY;
	float newZ;
	
	float dX;
	float dY;
	float dZ;
	public override bool Excute (Stage stage){
		
		newX = Input.acceleration.x;
		dX = newX-oldX;
		oldX = newX;
		
		newZ = Input.acceleration.z;
		dZ = newZ-oldZ;
		oldZ = newZ;
		
		newY = Input.acceleration.y;
		dY = newY-oldY;
		oldY = newY;
		return dX > 0.8f || dY > 0.8f || dZ > 0.8f;
	}
}
