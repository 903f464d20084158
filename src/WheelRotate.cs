/*
 * Spins its object about its local z axis by speed degrees per second each frame, with the sign
 * reversed for Right_to_Left.
 */
using UnityEngine;

public class WheelRotate : MonoBehaviour {

	public enum ROTATETYPE{//旋转的方向
		Right_to_Left,
		Left_to_Right
	}

	public ROTATETYPE rotateType=ROTATETYPE.Left_to_Right;

	public float speed;

	void Update () {
		if (rotateType == ROTATETYPE.Left_to_Right) {
			transform.Rotate(new Vector3(0, 0, speed * Time.deltaTime));
		}else{
			transform.Rotate(new Vector3(0, 0, -speed * Time.deltaTime));
		}
	}
}
