/*
 * One selectable head in the chooser, wired up by ChangeHead.Start. Clicking it clears the mark on
 * ChangeHead's current item, makes itself current and shows its own chosen sprite.
 */
using UnityEngine;

public class PreInfoHeadItem : MonoBehaviour {

	private bool isChoosed;
	public bool IsChoosed{
		get{return isChoosed;}
		set{isChoosed = value;choosed.gameObject.SetActive(value);}
	}
	public UISprite choosed;
	public UISprite head;
	public ChangeHead changeHead;
	public int headId;

	public void OnClick()
	{
		changeHead.priveHead = changeHead.currChooseHead;
		changeHead.priveHead.IsChoosed = false;
		changeHead.currChooseHead = this;
		IsChoosed = true;
	}
	
}
