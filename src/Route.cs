/*
 * Describes one server endpoint and owns its single socket and its receive thread. GetConnection
 * reuses the socket while it reports connected and otherwise opens a new one. After the first
 * successful connect, a later reconnect starts an automatic login with the account stored for the
 * thread. StartReceive and EndReceive start and stop the background ReceiveThread, and Disconnect
 * stops it and closes the socket. A static default route serves callers that pass no route, and
 * ReloadDefault replaces it.
 */
using System;
using System.Net.Sockets;
using System.Threading;

/// <summary>
/// 对外接口，路由信息
/// </summary>
public class Route
{
	public string ip;
	public int port;

	private UnitySocket conn;
	public Thread receiver = null;
	
	public static string gameIp = "192.168.50.161";
	public static int gamePort = 8601;

	/// <summary>
	/// Built once from gameIp and gamePort when the type loads, so later changes to those fields
	/// take effect only through ReloadDefault.
	/// </summary>
	private static Route Game = new Route(gameIp, gamePort);

	private ReceiveThread receiveThread = null;


	/// <summary>
	/// True until the first successful connect, which does not start the automatic login.
	/// </summary>
	private bool firstTime = true;

	public Route(string ip, int port)
	{
		this.ip = ip;
		this.port = port;
	}
	
	// The receive and send threads both ask for the connection; one at a time, so both share one socket.
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	public UnitySocket GetConnection()
	{
		if (conn!=null )
		{
            //如果断开，可能标记了状态-但其实还没有连着
            if (conn.IsConnect())
            {
                return conn;
            }
            
            //连接是有的，但是收线程挂了或者断开了
		}
		 
		conn = new UnitySocket(ip,port);
		if(conn.IsConnect())
		{
			if(firstTime)
			{
				//初始化时，控制收线程启动
				firstTime = false;
				conn.isReconnected = true;

			}
			else
			{
				Log.w("Create Now Connect Success, reconn="+conn.isReconnected);
				//接收线程已经启动
				if(!conn.isReconnected)
				{
					conn.isReconnected = true;
					AfterReconnected();
				}
				
			}
			
			return conn;
		}
		else
		{
			// The throw lets ReceiveThread and SendThread catch the failure and retry.
			throw new Exception("connection failed");
		}


	}
	
	public void AfterReconnected(){
		// Auto login runs only when the thread's account model exists and has a token; the request
		// is issued on the thread that reconnected.
		AccountModel accountModel = AccountModel.getModelForThread ();
		if(accountModel == null){
			Log.w("AccountModel.getModelForThread  is null   return  ");
			return;
		}
		if(accountModel.token != null){
			Log.w("Do Login auto ");
			ReqLogin req = new ReqLogin();
            req.FastEnterGame(AutoLoginRet, accountModel.serverId, accountModel.accountId, accountModel.token, accountModel.username, "ios", "imei", Global.terminal, "terminalDetail");
        }
	}
	
	public void AutoLoginRet(Int32 flag, Int64 playerId, Player player)
	{
		Log.w("Do send player update");
	}
	
	public void StartReceive()
	{

		//创建一个线程用来接收服务器请求 
		receiveThread = new ReceiveThread ();
		receiveThread.route = this;
		receiver = new Thread (new ThreadStart(receiveThread.run));
		//接收线程无阻塞为进程退出
		receiver.IsBackground = true;
		receiver.Start ();
	}

	public void EndReceive(){
		if(receiver != null){
			// interrupt is set before Interrupt, so the loop also stops when the thread is not
			// blocked.
			receiveThread.interrupt = true;
			receiver.Interrupt();
			// Cleared, so a second EndReceive does nothing.
			receiver = null;
		}
	}

	public void Disconnect()
	{
		EndReceive ();
		if(this.conn != null)
		{
			if (this.conn.socket != null)
			{
				if(this.conn.socket.Connected)
				{
					try
					{
						// Errors while disconnecting are ignored, and the socket reference is
						// cleared afterwards.
						this.conn.socket.Disconnect (true);
					}
					catch (Exception)
					{
					}
					this.conn.socket = null;
				}
			}
		}
	}

	/// <summary>
	/// Replaces the default route; the old route's socket and thread are left as they are.
	/// </summary>
	public static Route ReloadDefault(string gameIp,int gamePort)
	{
		Game = new Route (gameIp, gamePort);
		return Game;
	}
	
	public static Route GetDefault(){
		return Game;
	}
}
