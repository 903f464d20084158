/*
 * Forwards each network-request outcome to a matching static method on ServerListenerView and
 * holds no state of its own. The outcomes covered are start, waiting, timeout, connection failure,
 * error text, token expiry, termination, missing money and loading close. Connection failures pass
 * a Retryable through so the view can offer a retry.
 */
using System;
using UnityEngine;

public class MessageServerController
{

    /**
     * 方法调用失败的处理。
     * */
    public void ResponseReturn()
    {
		ServerListenerView.showResponseReturnByStatic();
       
    }

    /**
     * 服务器等待中的处理。
     * */
    public void ShowServerWaitingPanel()
    {
        Debug.Log("ShowServerWaitingPanel");
        ServerListenerView.showWaitingByStatic();	
    }

    public void Timeout()
    {
		ServerListenerView.showTimeOutByStatic();
    }

    public void RequestStart()
    {
		ServerListenerView.showRequestStartByStatic();	
    }

    public void ReadResponseFailed(String errMsg)
    {
		ServerListenerView.showErrInfoByStatic(errMsg, null);
    }

    public void SendConnectionFailed(Retryable retry)
    {
		ServerListenerView.showConnectionFailedByStatic(retry);
    }

    public void SendConnectionTimeout(Retryable retry)
    {
		ServerListenerView.showConnectionTimeoutByStatic(retry);
    }

    public void ManagedFailed(String errMsg)
    {
		// The one-argument overload passes a null error action, the same as ReadResponseFailed
		// does.
		ManagedFailed(errMsg,null);
    }

    public void ManagedFailed(String errMsg, Action errorAction)
    {
		ServerListenerView.showErrInfoByStatic(errMsg, errorAction);
    }

    public void TokenTimeOut(String errMsg)
    {
		ServerListenerView.showTokenTimeOutByStatic(errMsg);
    }

    public void Termination(String errMsg)
    {
		ServerListenerView.ShowTerminationByStatic(errMsg);
    }

    /// <summary>
    /// The parameter is a code string handed on unchanged, not an amount.
    /// </summary>
    public void MoneyNotEnought(String code)
    {
		ServerListenerView.ShowMoneyNotEnoughtByStatic(code);
    }

    public void LoadingClose()
    {
		ServerListenerView.ShowLoadingCloseByStatic();
    }
}
