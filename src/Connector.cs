/*
 * Resolves a route to its socket. A null route means the default game route, and the connection
 * comes from that route's GetConnection, which reuses or reopens the route's single socket.
 */
using System.Net.Sockets;
using UnityEngine;

/// <summary>
/// 连接管理类，发送复用连接，接收使用独自连接(活动连接) 
/// http://www.ibm.com/developerworks/cn/web/1101_sunch_nio/index.html
/// 直接连接代理服务器
/// </summary>
public class Connector
{
	/// <summary>
	/// 获取一个连接
	/// </summary>
	/// <returns>The connection.</returns>
	public static UnitySocket getConnection(Route route)
	{
        if(route == null)
        {
            route = Route.GetDefault();
        }

        Log.b("Route info: " + route.ip + ":" + route.port + ",hash=" + route.GetHashCode());
        return route.GetConnection();
    }

}
