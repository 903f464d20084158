/*
 * Cycles through the role views one at a time, wrapping at both ends, and reports each new index
 * through the callback. ClickLeft and ClickRight are reached by message and call TurnLeft and
 * TurnRight. isMoving blocks further turns until the shown view calls animationBack. InitView
 * shows the first view and hides the rest; changeIndex jumps straight to an index without invoking
 * the callback.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ToItemSelectHelper : MonoBehaviour {

	public GameObject btnLeft;
	public GameObject btnRight;

	public List<UIRoleSelectItemView> gosRole;


	private int curIndex;
	private bool isMoving;
	private Action<int> back;

	Vector3 leftPos = new Vector3(-2000,110,0);
	Vector3 centerPos = new Vector3(-280,230,0);
	Vector3 rightPos = new Vector3(2000,110,0);
	private float speed = 0.5f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void InitView(List<UIRoleSelectItemView> gosRole,Action<int> back){
		curIndex = 0;
		this.gosRole = gosRole;
		this.back = back;
		for (int i = 0; i < gosRole.Count; i++) {
			if(i == 0){
				gosRole[0].show(animationBack);
			}else{
				gosRole[i].hide();
			}
		}

	}



	public void changeIndex(int index){

		
		for (int i = 0; i < gosRole.Count; i++) {
			if(i == index){
				gosRole[i].gameObject.SetActive(true);
			}else{
				gosRole[i].gameObject.SetActive(false);
			}
		}
		curIndex = index;
		gosRole [curIndex].show (animationBack);

	}

	private void animationBack(){
		isMoving = false;
	}

	private void TurnLeft(){
		if (isMoving) {
			return;
		}




		// Wraps from the first view to the last: with 5 views and curIndex 0, view 4 is shown and
		// curIndex becomes 4.
		if (curIndex <= 0) {
			gosRole [curIndex].hide ();
			gosRole [gosRole.Count - 1].show (animationBack);
			curIndex =  gosRole.Count - 1;
		} else {
		    gosRole [curIndex].hide ();
			gosRole [curIndex - 1].show (animationBack);
			curIndex -- ;
		}
		
		this.back (curIndex);

		// Blocks turns until animationBack runs for the view just shown.
		isMoving = true;
	}

	private void TurnRight(){
		if (isMoving) {
			return;
		}

		if (curIndex >= gosRole.Count - 1) {
			gosRole [curIndex].hide ();
			gosRole [0].show (animationBack);
			curIndex = 0;
		} else {
			gosRole [curIndex].hide ();
			gosRole [curIndex + 1].show (animationBack);
			curIndex ++;
		}
		
		this.back (curIndex);

		isMoving = true;
	}

	private void RoleMove(GameObject go,Vector3 startPos,Vector3 targetPos){
		TweenPosition tween = TweenPosition.Begin(go,speed,targetPos);
		EventDelegate.Add(tween.onFinished, MoveFinish);
	}


	private void MoveFinish(){
		isMoving = false;
	}

	private void ClickLeft(){
		TurnLeft ();
	}

	private void ClickRight(){
		TurnRight ();
	}
}
