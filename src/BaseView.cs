/*
 * Base view component with a reference back to its controller and an empty InitView hook for
 * subclasses to fill.
 */
using UnityEngine;

public class BaseView : MonoBehaviour {
	public BaseController controller;
	public BaseView()
	{
		
	}
	
	public virtual void InitView(){
		
	}
}
