/// <summary>
/// A RemoteContext variant that re-implements the response-return and show-waiting hooks to call
/// the message server controller and track a loading-window placeholder; all other hooks come from
/// RemoteContext. GetDefault lazily creates one shared instance, which is separate from the
/// defaults held by AbsRequest and AbsPusher.
/// </summary>
public class DefaultContext : RemoteContext, IRemoteContext
{	
    protected static DefaultContext ctx;

    private object loadingWindow = null;

    void IRemoteContext.OnResponseReturn()
    {       
        GlobalManager.instance.messageServerController.ResponseReturn();
        if(loadingWindow != null)
        {
            Log.i("如果有加载框dddd，在这关闭吧，没有就无视这里");
        }
        loadingWindow = null;
    }
    void IRemoteContext.OnShowWaiting()
    {
        GlobalManager.instance.messageServerController.ShowServerWaitingPanel();
        if(loadingWindow == null)
        {
            loadingWindow = new object();
            Log.i("有点久啊，显示一下加载框fff吧");
        }
    }

    public static DefaultContext GetDefault()
    {
        if(ctx == null)
        {
            ctx = new DefaultContext();
        }
        return ctx;
    }
}
