/*
 * Base for UI module controllers: each owns an optional view whose GameObject it shows, hides or
 * destroys, and DoShow calls DoInit to build that view when none exists yet.
 */
using UnityEngine;
using System;

public class BaseController  {
	public string name;//类名
	public BaseView view ;//头部界面
	
	public MoudleType type;//模块类型
	public BaseController()
	{
		// Takes the runtime type name, so a subclass such as StartGameController gets
		// "StartGameController", not "BaseController".
		name = this.GetType().Name;
	}
	public virtual void DoInit(){//初始化方法
		
	}
	
	public virtual void DoinitBack(object obj){//初始化回到返回方法
		DoInit();
		
	}
	public virtual void DoHide(bool isWin){
		if(view != null && !isWin)
		{
			view.gameObject.SetActive(false);
		}
		else
		{
			Debug.Log("DoHide : view  is null ");
		}
	}
	
	public virtual void DoShow(BaseController subMoudle){
		
		if(view != null)
		{
			
			view.gameObject.SetActive(true);
		}
		else
		{
			
			DoInit ();
		}
	}
	
	public virtual void DoDestory(){
		if(view != null)
		{
			UnityEngine.Object.Destroy (view.gameObject);
		}
		else
		{
			Debug.Log("DoDestory : view  is null ");
		}
	}
	
	public virtual void DoMoveBack(){
		UIManager.instance.BackMoudle(this);
	}
	
}
