/*
 * The default set of hooks the network layer calls around a request: start, slow-reply prompt,
 * reply, timeout, connection failure and error replies. Each context owns one InnerSender created
 * with itself, and most hooks call GlobalManager's message server controller. Timeouts and
 * connection failures are wrapped in a Retryable, so the UI can resend the same message through
 * this context's sender. DefaultContext and SimpleContext re-implement some of these interface
 * members to change this behaviour.
 */
using System;

/// <summary>
/// 基本服务器操作环境
/// 同个进程声明一个cxt即可。
/// 请求可以选择使用上下文，设置上下文用SetContext
/// </summary>
public class RemoteContext:IRemoteContext
{
	protected InnerSender sender = null;

	/// <summary>
	/// Marks that a waiting prompt is shown. OnShowWaiting sets it once, and OnResponseReturn
	/// clears it.
	/// </summary>
	private object loadingWindow = null;

	public RemoteContext()
	{
		sender = new InnerSender(this);
	}

	void IRemoteContext.OnResponseReturn()
	{       
        GlobalManager.instance.messageServerController.ResponseReturn();
        if(loadingWindow != null)
        {
            Log.i("如果有加载框，在这关闭吧，没有就无视这里");
        }
        loadingWindow = null;
	}
	void IRemoteContext.OnShowWaiting()
	{
        GlobalManager.instance.messageServerController.ShowServerWaitingPanel();
        if(loadingWindow == null)
        {
            loadingWindow = new object();
            Log.i("有点久啊，显示一下加载框吧");
        }
	}

    /// <summary>
    /// 发送的消息没有收到返回，告诉玩家可以选择继续等或者重连
    /// </summary>
    /// <param name="remoteHandler"></param>
    /// <param name="m"></param>
	void IRemoteContext.OnTimeout(RemoteHandler remoteHandler,Message m)
	{
        // Called from RemoteHandler.CheckWait when no reply arrives within the waiting timeout.
        Log.b("OnTimeout：wto:"+((IRemoteContext)this).GetWaitingTimeout()+", wdd:"+((IRemoteContext)this).GetWaitingDialogDelay());
        Log.e("连接服务器错误，是否重试");
        Retryable r = new Retryable(remoteHandler,m, this.sender);
        GlobalManager.instance.messageServerController.SendConnectionTimeout(r);
    }

	/// <summary>
	/// Milliseconds CheckWait waits before it shows the waiting prompt.
	/// </summary>
	int IRemoteContext.GetWaitingDialogDelay()
	{
		return 1000;
	}

	/// <summary>
	/// Milliseconds CheckWait waits after the prompt before it calls OnTimeout. With the 1000
	/// above, a request times out after about 31 s in total.
	/// </summary>
	int IRemoteContext.GetWaitingTimeout()
	{
		return 30000;
	}

    void IRemoteContext.OnRequestStart()
    {
        GlobalManager.instance.messageServerController.RequestStart();
    }

	/// <summary>
	/// 本地解析消息出错
	/// </summary>
	/// <param name="be"></param>
	void IRemoteContext.OnReadResponseFailed(BizException be)
	{
		// Called from RemoteHandler when a reply cannot be read locally. For example, an exception
		// thrown while handling a reply arrives here as code 100 with the exception message as
		// info.
		String info = ConsoleApplication1.ManagedException.get(be.code);
		Log.w("本地解析出错啦，提示给玩家" + be.code);
		Log.w(info);
		Log.w("详细错误是：" + be.info);
        GlobalManager.instance.messageServerController.ReadResponseFailed(info);

        //服务器调用失败时 loading没关,进来关掉
        GlobalManager.instance.messageServerController.LoadingClose();//关闭加载页面
    }

    /// <summary>
    /// 网络未连接上指示
    /// </summary>
    void IRemoteContext.OnSendConnectionFailed(RemoteHandler remoteHandler,Message m)
	{
		Retryable r = new Retryable(remoteHandler,m, this.sender);
        Log.e("连接服务器错误，是否重试");
        GlobalManager.instance.messageServerController.SendConnectionFailed(r);
    }
	
	/// <summary>
	/// 异常提示
	/// </summary>
	/// <param name="be"></param>
	void IRemoteContext.OnManagedFailed(BizException be)
	{
        string info = ConsoleApplication1.ManagedException.get (be.code);
        Log.w("333调用出错啦，提示给玩家" + be.code);
        Log.w(info);
        Log.w("详细错误是：" + be.info);
        
        //弹框
        if (be.code == 0) {
            info = "服务器错误";
            GlobalManager.instance.messageServerController.ManagedFailed(info,GlobalUtil.ReturnToMainUI);
        }
        else if (be.code == 10002) {
            Log.w ("登陆过期 调回登陆页面");
            GlobalManager.instance.messageServerController.TokenTimeOut(info);
        }
        else if (be.code == 10001) {//玩家账号封停，切换账号。。。，
            Log.w ("10001---" + (be.info == "-1"));
            string txt = string.Empty;
            if (be.info == "-1") {
                txt = "你的账号已经永久封停";
            } else {
                txt = "你的账号封停至:" + be.info;
            }
            Log.w ("10001---" + txt);
            GlobalManager.instance.messageServerController.Termination (txt);
        }
        else if( be.code == 10007 || 
                be.code == 10009||
                be.code == 30002)
        {
            GlobalManager.instance.messageServerController.MoneyNotEnought(be.code.ToString());
        }
        else{
            // For 30006 the server's info is the number of stars needed, and it replaces the table
            // text.
            if(be.code == 30006){
                info = "解锁此关卡需要收集" + be.info +"颗星";    
            }
            GlobalManager.instance.messageServerController.ManagedFailed(info);
        }
	}


	/// <summary>
	/// All requests that use this context share this one sender.
	/// </summary>
	public InnerSender GetSender()
	{
		return sender;
	}

}
