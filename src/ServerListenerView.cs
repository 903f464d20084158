/*
 * Separates callers from Unity UI work. Each static ...ByStatic method only stores a flag and its
 * payload; Update later turns each raised flag into a loading-view change or a message dialog and
 * clears it. Nothing is handled while the static enabled is false, but the flags stay set and fire
 * on the first frame after it becomes true. Dialog callbacks retry through a stored Retryable, run
 * a stored error action, open the shop, or reset to the start screen.
 */
using UnityEngine;
using System;

//该脚本挂在TCP连接时显示服务器的头部文件上。相当于TCP单例。
//TCP在介绍中不应该有任何动作行为。
public class ServerListenerView :MonoBehaviour
{
	/// <summary>
	/// Static, so it gates the Update of every instance at once; ServerObjectView.OnDestroy sets it
	/// to false.
	/// </summary>
	public static bool enabled = false;

	static bool isRequestStart;
	static bool isResponseReturn;
	static bool isShowWaiting;
	static bool isTimeOut;
	static bool isErrInfoStatic;
	static string errInfo;
	/// <summary>
	/// Run when the error dialog is confirmed; when it is null, confirming does nothing more.
	/// </summary>
	static  Action errorAction;
	static bool isLoginTimeOut;
	static bool isConnectionFailed;
	static Retryable failedRetry;
	static bool isConnectionTimeout;
	static Retryable timeoutRetry;
	static string LoginTimeOutInfo;
	static bool isTermination;
	static string TerminationInfo;
	static bool isMoneyNotEnought;
	static string MoneyNotEnoughtCode;
	static bool isLoadingClose;

	public static void showResponseReturnByStatic()
	{
		isResponseReturn = true;
	}

	public static void showRequestStartByStatic()
	{
		isRequestStart = true;
	}

	public static void showWaitingByStatic()
	{
		isShowWaiting = true;
	}

	public static void showTimeOutByStatic()
	{
		isTimeOut = true;
	}

	/// <summary>
	/// A second call before the next frame overwrites the message and the action, so only the
	/// latest error is shown.
	/// </summary>
	public static void showErrInfoByStatic(string info, Action action)
	{
		isErrInfoStatic = true;
		errInfo = info;
		errorAction = action;
	}
	// Use this for initialization
	void Start()
	{
	}
	
	// Update is called once per frame
	void Update()
	{
		if (!enabled) { return ; }
		// Flags are checked in a fixed order, so if a response and a new request are both flagged
		// in one frame, the loading view is closed first and then masked again.
		if (isResponseReturn)
		{
			ShowResponseReturnBack();
			isResponseReturn = false;
		}
		if (isRequestStart)
		{
			ShowRequestStartBack();
			isRequestStart = false;
		}
		if (isShowWaiting)
		{
			Debug.Log("showWaitingByStatic");
			ShowWaitingBack();
			isShowWaiting = false;
		}
		if (isTimeOut)
		{
			showTimeOut();
			isTimeOut = false;
		}
		if (isErrInfoStatic)
		{
			showErrInfo();
			isErrInfoStatic = false;
		}
		if (isConnectionFailed)
		{
			showConnectionFailed();
			isConnectionFailed = false;
		}
		if (isConnectionTimeout)
		{
			showConnectionTimeout();
			isConnectionTimeout = false;
		}
		if (isLoginTimeOut)
		{
			showTokenTimeOut();
			isLoginTimeOut = false;
		}
		if (isTermination)
		{
			showTermination();
			isTermination = false;
		}
		if (isMoneyNotEnought) 
		{
			ShowMoneyNotEnought();
			isMoneyNotEnought = false;
		}

		if (isLoadingClose) 
		{
			ShowLoadingClose();
			isLoadingClose = false;
		}
	}

	/**
	 * 服务器返回 取消等待对话框
	 */
	void ShowResponseReturnBack()
	{
		UILoading.Close();
	}
	/**
	 * 显示开始请求 
	 */ 
	void ShowRequestStartBack()
	{
		UILoading.Mask();
	}

	/**
	 * 显示等待对话框
	 */ 
	void ShowWaitingBack()
	{
		UILoading.Show();
	}

	/**
	 * 服务器超时
	 */ 
	void showTimeOut()
	{
		GlobalManager.instance.messageController.Show("网络中断",TimeOutBack);
	}

	/**
	 * 操作确定返回
	 */
	void TimeOutBack()
	{
		UIManager.instance.BackMainMenu();
	}
	/**
	 * 显示错误信息
	 */ 
	void showErrInfo()
	{

		Debug.Log ("showErrInfo");
		GlobalManager.instance.messageController.Show(errInfo,ErrInfoOK);
	}
	/**
	 * 操作确定
	 */ 
	void ErrInfoOK()
	{
		Log.b("ffffffffffffffff"+errorAction);
		if (errorAction != null) 
		{
			errorAction();
		}
	}

	public static void showConnectionFailedByStatic(Retryable retry)
	{
		isConnectionFailed = true;
		failedRetry = retry;
	}
	void showConnectionFailed()
	{
		Debug.Log ("showConnectionFailed");
		// Choosing retry closes the loading view and calls the stored Retryable; the other button
		// goes back to the login UI, while the timeout dialog goes to the main UI instead.
		GlobalManager.instance.messageController.Show (string.Empty,"连接服务器错误，是否重试",ConnectionFailedBackOK,GlobalUtil.ReturnToLoginUI);
	}
	void ConnectionFailedBackOK()
	{
		ShowLoadingClose ();
		Debug.Log ("ConnectionFailedBackOK");
		failedRetry.Retry();
	}

	public static void showConnectionTimeoutByStatic(Retryable retry)
	{
		isConnectionTimeout = true;
		timeoutRetry = retry;
	}
	void showConnectionTimeout()
	{
		GlobalManager.instance.messageController.Show (string.Empty,"连接服务器超时，是否重试",ConnectionTimeoutBackOK,GlobalUtil.ReturnToMainUI);
	}
	void ConnectionTimeoutBackOK()
	{
		ShowLoadingClose ();
		Debug.Log ("ConnectionTimeoutBackOK");
		timeoutRetry.Retry();
	}

	/**
	 * 被踢下线
	 */
	public static void showTokenTimeOutByStatic(string str)
	{
		LoginTimeOutInfo = str;
		isLoginTimeOut = true;
	}
	public void showTokenTimeOut()
	{
		GlobalManager.instance.messageController.Show(LoginTimeOutInfo, TokenTimeOutBack);
	}
	/// <summary>
	/// Also used for termination: logs out as the settings do, clears account state and restarts at
	/// the start screen.
	/// </summary>
	void TokenTimeOutBack()
	{
		GlobalManager.instance.messageServerController.LoadingClose();
		GlobalManager.instance.eventController.sendPushLoginOutEvent();
		AccountModel.Clear();
		AccountManager.instance.Clear();
		UIManager.instance.CreateFirstMoudle(new StartGameController());
	}
	/**
	 * 解约通知
	 */
	public static void ShowTerminationByStatic(string str)
	{
		TerminationInfo = str;
		isTermination = true;
	}
	/// <summary>
	/// Termination reuses the token-timeout callback, so confirming it also clears the account and
	/// returns to the start screen.
	/// </summary>
	void showTermination()
	{
		GlobalManager.instance.messageController.Show(TerminationInfo, TokenTimeOutBack);

	}
	void showTerminationBack()
	{
		GlobalManager.instance.messageController.Show(TerminationInfo, TokenTimeOutBack);
	}
	/*
	 *钱不够 
	 */
	public static void ShowMoneyNotEnoughtByStatic(string code)
	{
		MoneyNotEnoughtCode =code;
		isMoneyNotEnought = true;
	}
	public void ShowMoneyNotEnought() 
	{
		string body =string.Empty;

		// Codes 10007, 10009 and 30002 select the coin, diamond and heart prompts; any other code
		// leaves the body empty, but the dialog still opens.
		if (MoneyNotEnoughtCode == "10007")
		{
			body = "您的金币不足，是否立即前往购买金币？";
		}
		if (MoneyNotEnoughtCode == "10009")
		{
			body = "您的钻石不足，是否立即前往购买钻石？";
		}
		if (MoneyNotEnoughtCode == "30002")
		{
			body ="您的爱心不足，是否立即前往购买能量？";
		}
		GlobalManager.instance.messageController.Show(string.Empty, body, ShowMoneyNotEnoughtBack, null);
	}

	private void ShowMoneyNotEnoughtBack() 
	{
		// When UIManager reports its view as initialised, the stored code picks the shop tab;
		// otherwise the shop view is created directly, with no tab chosen.
		if (UIManager.instance.isInitView) 
		{
			if (MoneyNotEnoughtCode == "10007")
			{
				ShopController.show(ShopType.COIN);
			}
			if (MoneyNotEnoughtCode == "10009")
			{
				ShopController.show(ShopType.GEM);
			}
			if (MoneyNotEnoughtCode == "30002")
			{
				ShopController.show(ShopType.HEART);
			}
		}
		else 
		{
			ShopView.Create();
		}
	}

	public static void ShowLoadingCloseByStatic() 
	{
		isLoadingClose = true;
	}

	/// <summary>
	/// Static so that both the flag path in Update and the retry callbacks can close the loading
	/// view.
	/// </summary>
	static void ShowLoadingClose() 
	{
		UILoading.Close();
	}
}
