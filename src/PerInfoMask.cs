/*
 * A modal message box: Info writes to its label, Show and Hide register it with UIMask and toggle
 * its object, and SetBtn shows or hides the OK and cancel buttons together.
 */
using UnityEngine;
using System;

public class PerInfoMask : MonoBehaviour,IMask {
	string info;
	public UILabel labInfo;
	public UIButton ok;
	public UIButton cancel;
	public System.Action onOk;
	public string Info{
		get{return info;}
		set{info = value;labInfo.text=value;}
	}
	public void Show()
	{
		UIMask.add(this);
		this.gameObject.SetActive(true);
	}
	public void Hide()
	{
		SetBtn = false;
		UIMask.delete(this);
		this.gameObject.SetActive(false);
	}
	public void OnOk()
	{
		if (onOk!=null)
		{
			onOk();
		}
	}
	public void OnCancel()
	{
		Hide();
	}
	public bool SetBtn
	{
		set
		{
			ok.gameObject.SetActive(value);
			cancel.gameObject.SetActive(value);
		}
	}
}
