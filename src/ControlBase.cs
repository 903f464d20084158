/*
 * Base for per-frame input handlers. Excute takes the Stage and returns a bool, and this default
 * returns false.
 */
using UnityEngine;

public class ControlBase {

	public virtual bool Excute (Stage stage){
		return false;
	}
}
