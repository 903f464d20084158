/*
 * Schedules local notifications on Android by calling named methods on the current Unity activity
 * through the Java bridge; on other platforms the public entry points only write a debug log. The
 * static instance property creates one shared object lazily, though the public constructor also
 * allows separate objects, which hold no state. Public sendMessage routes to the HD call with a
 * long delay, while sendMessageDelay and the private helpers use the other activity methods with
 * an int delay.
 */
using System;
using UnityEngine;

public class PNotification
{
    private static PNotification _instance;

    public PNotification()
    {

    }

    public void sendMessage(string title, string content, long delay, int ID)
    {
        if(Application.platform ==RuntimePlatform.Android)
        {
            sendMessageAndroidHD(title,content, delay, ID);
        }
        else
        {
            Debug.Log(Application.platform+" : was  not  fix ");
        }
    }

    public void sendMessageDelay(string tickerText, string title,string content, int delay, int ID)
    {
        if(Application.platform ==RuntimePlatform.Android)
        {
            // Each call looks up UnityPlayer.currentActivity afresh; nothing is cached between
            // calls.
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("PNotification_SendMessageDelay", tickerText, title, content, delay, ID);
        }
        else
        {
            Debug.Log(Application.platform+" : was  not  fix ");
        }
    }

    /// <summary>
    /// 连接机制完善之后纠正数据
    /// </summary>
    public void sendMessageAfterConnect(){

        if(Application.platform ==RuntimePlatform.Android)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("afterConnected");
        }
        else
        {
            Debug.Log(Application.platform+" : was  not  fix ");
        }
    }

    /// <summary>
    /// Unlike the public methods, it checks no platform before calling into the activity.
    /// </summary>
    private void sendMessageAndroid(string tickerText,string title, string content, int delay, int ID)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("PNotification_SendMessage", tickerText, title, content, delay, ID);
    }

    public void sendMessageAndroidHD(string title, string content, long delay, int ID)
    {
        Debug.Log("************sendMessageAndroidHD");
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        // The id goes over as text and the argument order is id, delay, title, content; for ID 7
        // the first argument is "7".
        jo.Call("PNotification_SendMessageHD","" + ID, delay, title, content);
    }

    private void SendMessageImmediately(string title, string content)
    {
        // The ticker text repeats the title, the delay is zero and the id is drawn from 200000 to
        // 7999999, since the int Range excludes its upper bound.
        sendMessageAndroid(title,title, content, 0, UnityEngine.Random.Range(200000, 8000000));
    }

    private void SendMessageDelay(string title, string content, int delay)
    {
        sendMessageAndroid(title,title, content, delay, UnityEngine.Random.Range(200000, 8000000));
    }

    private void SendMessageDelayDefinedType(string title, string content, int delay,int type)
    {
        // Here the caller's type value becomes the notification id instead of a random one.
        sendMessageAndroid(title,title, content, delay, type);
    }


    public static PNotification instance
    {
        get
        {
            if (_instance == null)
                _instance = new PNotification();
            return _instance;
        }
    }
}
