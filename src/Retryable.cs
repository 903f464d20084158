/// <summary>
/// 定义了在连接环境下可重试
/// </summary>
public class Retryable
{
    private RemoteHandler rh;
    private Message m;
    private InnerSender sender;

    /// <summary>
    /// Captures the handler, the message and the sender from a timeout or a send failure, so Retry
    /// can run later.
    /// </summary>
    public Retryable(RemoteHandler rh, Message m, InnerSender sender)
    {
        this.rh = rh;
        this.m = m;
        this.sender = sender;
    }

    public void Retry()
    {
        Log.e(m.ToString());
		// Has ServerObjectView check and restore the connection, then resends the same message
		// through the same sender.
		ServerObjectView.GetInstance().CheckAliveReconnect();
        sender.Resend(rh,m);
    }
}
