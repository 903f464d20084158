/*
 * Hosts the settings main page and three sub-pages, and moves between them by tweening local
 * positions, with pages at x -1000, 0 or 1000. InitView activates all pages, parks the sub-pages
 * at the right and fills the main page. toSubMono slides the main page left and a sub-page to the
 * centre over spaceTime seconds.
 */
using UnityEngine;

public class UISystemSettingView : BaseView{
	
	public UISetContentView contentView;
	public UISetCustomView customView;	
	public UISetGiftView giftView;
	public UIsetEmailView emailView;
	Vector3 posLeft = new Vector3(-1000,0,0);
	Vector3 posMid = new Vector3(0,0,0);
	Vector3 posRight = new Vector3(1000,0,0);
	float spaceTime = 0.3f;
	
	void Start()
	{
	}
	void Update()
	{
	}
	public override void InitView()
	{
		posLeft = new Vector3(-1000,0,0);
		posMid = new Vector3(0,0,0);
		posRight = new Vector3(1000,0,0);
		// Every page stays active and hidden ones are only moved off to the side, so switching
		// needs only tweens.
		contentView.gameObject.SetActive(true);
		customView.gameObject.SetActive(true);
		giftView.gameObject.SetActive(true);
		emailView.gameObject.SetActive(true);
		customView.transform.localPosition = posRight; 
		giftView.transform.localPosition = posRight; 
		emailView.transform.localPosition = posRight; 
		contentView.InitView();
	}
	public void ToGiftView()
	{
		toSubMono(giftView.gameObject);
	}
	public void ToCustom()
	{
		toSubMono(customView.gameObject);
	}
	public void ToEmail()
	{
		toSubMono(emailView.gameObject);
	}
	public void Finish()
	{
		controller.DoDestory();
	}
	public void toSubMono(GameObject go)
	{
		TweenPosition.Begin(contentView.gameObject,spaceTime,posLeft);
		TweenPosition.Begin(go,spaceTime,posMid);
	}
	/// <summary>
	/// The reverse of toSubMono: content back to the centre and the page out to the right.
	/// </summary>
	public void backParentMono(GameObject go)
	{
		TweenPosition.Begin(contentView.gameObject,spaceTime,posMid);
		TweenPosition.Begin(go,spaceTime,posRight);
	}
	void ClickBack()
	{
		Debug.Log("ClickBack");
		Finish();		
	}
}
