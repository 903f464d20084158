/*
 * Sends a coin toward the object named "CoinEndPos" with a 1.8-second spring tween, if that object
 * exists. OnDestroy adds score to stage, so stage must be assigned before then.
 */
using UnityEngine;


public class CoinFly : MonoBehaviour {

	GameObject goCoinEnd;
	public int score;
	public Stage stage;

	void Start () {

		
		goCoinEnd = GameObject.Find("CoinEndPos");
		if(goCoinEnd!=null){
			iTween.MoveTo(gameObject, iTween.Hash("easeType", iTween.EaseType.spring, "position", goCoinEnd.transform.position, "time", 1.8f));
		}
		// Only this component is destroyed here. Its OnDestroy then destroys the GameObject, so
		// the coin disappears after about 0.7 s, before the tween finishes.
		Destroy(this,0.7f);
	}

	void OnDestroy()
	{
		stage.AddScore (score);
		Destroy (gameObject);
	}
}
