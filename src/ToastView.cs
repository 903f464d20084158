using System;
using UnityEngine;

public class ToastView : MonoBehaviour {

    public UILabel lbContent;

	private float height;
	private float space = 50.0f;

	private Action<ToastInfoModel> back;
	private ToastInfoModel model;

    //控制显示在屏幕上的时间
	private float showTime = 1.0f;
	//弹出时间
	private float appearTime = 0.5f;

    // Use this for initialization
    void Start() {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Slides in from the screen edge by space units, holds for showTime, then removes itself with
	/// no exit tween.
	/// </summary>
	public void Show (ToastInfoModel model,Action<ToastInfoModel> back) {
		this.model = model;
		this.back = back;

		lbContent.text = model.content;
		appear();
	}
	
	void appear () {
		transform.localPosition = getPos(model.direction);
		TweenPosition tp = TweenPosition.Begin(gameObject, appearTime, getMoveDistant(model.direction));
		tp.AddOnFinished(hold);
	}
	
	void hold () {
        Invoke("hide", showTime);
	
	}
	
	void hide () {
		Debug.Log("ToastView hide ");
		// Calls back before Destroy so the owner can release or advance its queue first.
		back(model);
		Destroy(gameObject);
	}
	
	void finish () {
	
	}
	
	Vector3 getMoveDistant (ToastDirection direction) {
		if (direction == ToastDirection.up) {
			return getPos(direction)+ new Vector3(0, -space, 0);
		} else {
			return getPos(direction) + new Vector3(0, space, 0);
		}
		
	}
	
	/// <summary>
	/// height is never assigned here, so it stays 0 and the toast is centred on the edge. For a
	/// 1280-pixel screen, up starts at y=640 and moves to 590.
	/// </summary>
	Vector3 getPos (ToastDirection direction) {
		if (direction == ToastDirection.up) {
			return new Vector3(0,Screen.height/2 - height/2,0);
		} else {
			return new Vector3(0,-Screen.height/2 + height/2,0);
		}
	}
}
