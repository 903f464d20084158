/// <summary>
/// Callbacks for a remote request's stages (start, waiting, response, timeout, send and read
/// failures) plus two integer settings: waiting timeout and dialog delay.
/// </summary>
public interface IRemoteContext {

    void OnResponseReturn();

    // 显示进度条
    void OnShowWaiting();

    // 响应超时
    void OnTimeout(RemoteHandler remoteHandler, Message m);

    // 开始发送
    void OnRequestStart();
    
    // 读取返回值异常
    void OnReadResponseFailed(BizException be);

    // 通讯失败
    void OnManagedFailed(BizException be);

    int GetWaitingTimeout();

    int GetWaitingDialogDelay();

    void OnSendConnectionFailed(RemoteHandler remoteHandler, Message m);
}
