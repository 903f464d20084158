/*
 * Animates one toast. Show fills the title and content labels, then slides the panel from posStart
 * to posHold over appearTime and waits showTime. It then slides the panel to posEnd, and finish
 * passes the model to the callback before destroying this GameObject.
 */
using System;
using UnityEngine;

public class ToastTaskView :MonoBehaviour {

	public UILabel lbTitle;
	public UILabel lbContent;
	public GameObject panel;

	private Action<ToastTaskModel> back;
	private ToastTaskModel model;

    //控制显示在屏幕上的时间
	private float showTime = 1.0f;
	//弹出时间
	private float appearTime = 0.5f;
	/// <summary>
	/// The toast enters from the right (x 350 to 220), then drops out downward (y -436 to -550).
	/// </summary>
	private Vector3 posStart = new Vector3(350,-436,0);
	private Vector3 posHold = new Vector3(220,-436,0);
	private Vector3 posEnd = new Vector3(220,-550,0);
    // Use this for initialization
    void Start() {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void InitView () {
	
	}
	
	public void Show (ToastTaskModel model,Action<ToastTaskModel> back) {
		this.model = model;
		this.back = back;

		lbContent.text = model.content;
		lbTitle.text = model.title;
		appear();
	}
	
	void appear () {
		panel.transform.localPosition = posStart;
		TweenPosition tp = TweenPosition.Begin(panel, appearTime,posHold);
		tp.AddOnFinished(hold);
	}
	
	void hold () {
        Invoke("hide", showTime);
	
	}
	
	void hide () {
		TweenPosition tp = TweenPosition.Begin(panel, appearTime,posEnd);
		tp.AddOnFinished(finish);
	}
	
	void finish () {
		back(model);
		Destroy(gameObject);
	}
}
