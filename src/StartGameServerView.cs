using UnityEngine;

public class StartGameServerView : MonoBehaviour
{
    public StartGameView mainView;
    private bool isClick = false;
	// Use this for initialization
	void Start ()
	{
	   
    }
	
	// Update is called once per frame
	void Update () 
    {
		
	}

    void ClickEnterGame()
    {
        // Only the first click reaches the main view; this class never resets the flag.
        if (isClick)
            return;
        isClick = true;
        this.mainView.EventSelectServer();
    }

    void ClickChangeServer()
    {
        UINoOpen.Ins.Open();
    }
}
