/*
 * Shows a dialog when started and disables scripts tagged InMainGame until the dialog finishes,
 * then re-enables them and removes itself. If no dialog is created, it removes itself at once.
 */
using UnityEngine;

public class FighterTalk : MonoBehaviour {

    public FighterTalk()
	{
	}

	// Use this for initialization
	void Start ()
    {
        bool isCreated = DiaLogView.Create(new System.Action(OnFighterTalkFinish));

        print("dlv:" + isCreated);

        if (isCreated)
        {
            GameTool.DisableMonoScriptByTag("InMainGame");
        }
        else {
            Destroy(gameObject);
        }
	}

    private void OnFighterTalkFinish(){
        GameTool.EnableMonoScriptByTag("InMainGame");
        Destroy(gameObject);
    }
}
