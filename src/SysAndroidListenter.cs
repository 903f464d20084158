/*
 * Bridges device and payment events between the Android activity and the game. The first instance
 * to start is kept across scene loads, any later copy destroys itself, and the kept instance then
 * requests a device id. Android answers that request asynchronously through EventDeviceIdBack,
 * while desktop and editor platforms use the MAC address at once. On Android the back key asks the
 * activity to show a quit prompt. Payment callbacks close the shop mask and raise a pay-back
 * event; the plain one first waits for ReqOrder to finish its order check.
 */
using UnityEngine;

public class SysAndroidListenter : MonoBehaviour
{
    /// <summary>
    /// This static flag is shared by all instances, so only the first one survives; it is never
    /// cleared.
    /// </summary>
    static private bool isExit = false;

	// Use this for initialization
	void Start ()
    {
        if (!isExit)
        {
            isExit = true;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
            // Returning here keeps the destroyed duplicate from sending a second device id
            // request.
            return;
        }
        EventDeviceId();
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            Debug.Log("-----------------------SendQuickGame");
            jo.Call("SendQuickGame","退出","你确定要退出游戏吗");      
        }
    }

    private void EventDeviceId()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("EventDeviceId");
        }
        if (Application.platform == RuntimePlatform.WindowsEditor
            || Application.platform == RuntimePlatform.WindowsPlayer
            || Application.platform == RuntimePlatform.OSXEditor
            || Application.platform == RuntimePlatform.OSXPlayer)
        {
            Global.DeviceId = NetWorkInfo.GetMacAddress();
        }
    }
    /// <summary>
    /// id de callback function。Shouldn't be modified !!!
    /// </summary>
    /// <param name="id"></param>
    public void EventDeviceIdBack(string id)
    {
        Debug.Log("----EventDeviceIdBack------------id:" + id);
        // An empty id leaves any earlier Global.DeviceId in place.
        if (id.Length > 0)
        {
            Global.DeviceId = id;
        }
        else
        { 
            Debug.Log("DeviceId is null"); 
        }
    } 

	/// <summary>
	/// id de callback function。Shouldn't be modified !!!
	/// </summary>
	/// <param name="id"></param>
	public void EventPayBack(string id)
	{	
		Log.e("----EventPayBack------------id:" + id);

        // NoUse is the completion callback; its bool and count are ignored.
        new ReqOrder().FinishOrderCheck(NoUse,id);
	} 

	/// <summary>
	/// id de callback function。Shouldn't be modified !!!
	/// </summary>
	/// <param name="id"></param>
	public void EventPayBackExtra(string id)
	{	
		Log.e("----EventPayBackExtra------------id:" + id);
		ShopItemView.CloseMask ();
		GlobalManager.instance.eventController.sendPushPayBackEvent();
	} 
    private void NoUse(bool b,int num)
    {
        ShopItemView.CloseMask();
        GlobalManager.instance.messageController.Show("购买成功！");
        GlobalManager.instance.eventController.sendPushPayBackEvent();
    }
}
