/*
 * Message box for shop purchases: Info reads and writes the label, and IsShowOk toggles the OK
 * button. The explicit IMask Show and Hide register it with UIMask and switch its object, and
 * Close goes through the same Hide.
 */
using UnityEngine;

public class ShopMask : MonoBehaviour ,IMask{
	public UILabel orderInfo;
	public UIButton okButton;
	public string Info{
		get{return orderInfo.text;}
		set{orderInfo.text = value;}
	}
	
	public  bool IsShowOk{set{okButton.gameObject.SetActive(value);}}

	void IMask.Show()
	{
		UIMask.add(this);		
		if(this.gameObject!=null)
		{
			this.gameObject.SetActive(true);
		}
	}
	void IMask.Hide()
	{
		UIMask.delete(this);				
		if(this.gameObject!=null)
		{
			this.gameObject.SetActive(false);
		}
	}
	public void Close()
	{
		((IMask)this).Hide();

	}
}
