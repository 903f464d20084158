/// <summary>
/// 发送请求时使用，防止各种封装问题，可能某个发送线程读线程改变了某个发送队列，导致消息体被篡改，无法正常读取
/// </summary>
public class OutMessage
{
	/// <summary>
	/// route and msgId are not set by the constructor; they stay null and 0 until assigned.
	/// </summary>
	public Route route;
	
	public RemoteHandler handler;

    public string remoteFuncName;

    /// <summary>
    /// 实际消息
    /// </summary>
    public object[] args;
	/// <summary>
	/// 构建消息索引
	/// </summary>
	public int msgId;


    /// <summary>
    /// Also writes remoteFuncName into the handler it is given, so building an OutMessage changes
    /// that handler.
    /// </summary>
    public OutMessage(RemoteHandler handler,string remoteFuncName , object[] args)
	{
        this.handler = handler;
        this.remoteFuncName = remoteFuncName;
        this.args = args;


        handler.remoteFuncName = remoteFuncName;
	}
	
}
