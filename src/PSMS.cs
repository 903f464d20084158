/*
 * Asks the current Android activity to send a text message with the given number and content
 * through its PSMS_SendMessage method; on other platforms the call does nothing. A lazily created
 * shared instance is exposed.
 */
using UnityEngine;

public class PSMS
{
    private static PSMS _instance;

    public PSMS()
    {

    }

    public void sendMessage(string number, string content)
    {
        sendMessageAndroid(number,content);
    }

    public void sendMessageAndroid(string number, string content)
    {
		if (Application.platform == RuntimePlatform.Android)
		{
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			jo.Call("PSMS_SendMessage", number, content);
		}
    }

    public static PSMS instance
    {
        get
        {
            if (_instance == null)
                _instance = new PSMS();
            return _instance;
        }
    }

}
