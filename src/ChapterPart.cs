/*
 * Bobs the "headframe" child of headObj by ping-ponging its position toward local (0, 15, 0) over
 * one second.
 */
using UnityEngine;

public class ChapterPart : MonoBehaviour
{

	public GameObject buildBg;

	public GameObject headObj;

	public UISprite headSprite;

	void Start ()
	{		
		TweenPosition tp = TweenPosition.Begin (headObj.transform.FindChild ("headframe").gameObject, 1, new Vector3 (0, 15, 0));

		tp.style = UITweener.Style.PingPong;


	}

}
