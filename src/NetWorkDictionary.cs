using System.Collections.Generic;
/// <summary>
/// [RESP]在连上时机，把模块加载请求和主链接建上-只在收线程使用
/// </summary>
public class NetWorkDictionary
{
    /// <summary>
    /// [RESP]自己的请求，key-消息id, val - handler
    /// Senders, resends and the receive and send threads all change it, each under a lock on the map.
    /// </summary>
    public static Dictionary<int, RemoteHandler> handlerMap = new Dictionary<int, RemoteHandler>();

    /// <summary>
    /// [RESP]服务器推送，key-推送类型, val - handler的hash表，如果命中key把 上次handler返回的List贴在Handle.CallBack最后，然后父帧里去执行handler的DoInvoke
    /// </summary>
    public static Dictionary<string, HashSet<RemoteHandler>> serverPusherHandlerMap = new Dictionary<string, HashSet<RemoteHandler>>();
    
}
