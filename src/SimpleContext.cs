/// <summary>
/// 简单上下文
/// 什么都不做
/// </summary>
public class SimpleContext : RemoteContext,IRemoteContext
{
    protected static SimpleContext ctx;

    /// <summary>
    /// These interface hooks are no-ops, so requests using this context show no prompts and report
    /// no failures. OnManagedFailed, GetSender and the timing values still come from RemoteContext.
    /// </summary>
    void IRemoteContext.OnResponseReturn(){
    }
	void IRemoteContext.OnShowWaiting(){
	}
	void IRemoteContext.OnTimeout(RemoteHandler remoteHandler,Message m){
	}
	void IRemoteContext.OnRequestStart(){
	}
	void IRemoteContext.OnReadResponseFailed(BizException be){
	}
    void IRemoteContext.OnSendConnectionFailed(RemoteHandler remoteHandler,Message m){
    }

    /// <summary>
    /// Lazily creates one shared instance.
    /// </summary>
    public static SimpleContext GetDefault()
    {
        if(ctx == null)
        {
            ctx = new SimpleContext();
        }
        return ctx;
    }
}
