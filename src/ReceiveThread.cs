/*
 * Runs the receive loop for one route on its own thread. It gets the route's shared connection,
 * reads one framed message, and dispatches it to the waiting request handler or to the push
 * handlers. A read failure drops the connection and retries after a second; other errors are
 * logged and retried until interrupt is set. Route.StartReceive creates the thread and
 * Route.EndReceive stops it.
 */
using System;
using System.Net.Sockets;
using System.Collections.Generic;
using ConsoleApplication1;

/// <summary>
/// 用来专门接收服务器信息的的独立连接
/// </summary>
public class ReceiveThread
{
	public Route route;

	/// <summary>
	/// Set by Route.EndReceive before it interrupts the thread. It is checked before each message
	/// and after each error.
	/// </summary>
	public bool interrupt = false;
	
	public ReceiveThread ()
	{
		
	}

	public void run(){
		try
		{
		while(!interrupt){
			try{
				// The connection is fetched again on every pass, so after a drop GetConnection
				// opens a new socket and may start the automatic login.
				UnitySocket socket = Connector.getConnection(route);

				ReceiveThread.Receiver.onMsgRecive(socket);
					
			}catch(SocketConnectionReadException){
				//这个异常提出-有连接中断了要重建
				route.Disconnect();
				System.Threading.Thread.Sleep(1*1000);
			}catch(System.Exception e){
				Log.e(e);

				// The pause keeps a failing connect from spinning; an interrupt during the pause
				// also ends the thread.
				if (!interrupt) {
					System.Threading.Thread.Sleep(1*1000);
					Log.e("routeinfo:"+route.ip+":"+route.port);
					Log.e("Receiver Retry getConnection");
				} else {
					Log.w("System exit");
				}
			}
		}
		}
		catch (System.Threading.ThreadInterruptedException)
		{
			// Route.EndReceive interrupts this thread to end it.
		}
	}

	public class Receiver
	{
		/// <summary>
		/// Reads one message and branches on its leading Int32 type. A type matching neither case
		/// is read and dropped.
		/// </summary>
		public static void onMsgRecive(UnitySocket socket)
		{
			ReceiveMsg msg = socket.ReadAll();
			int msgType = msg.ReceiveInt();
            switch (msgType)
            {
                case 196609://如果是请求的返回--在收线程-仓促取值和赋值-不会出事么
                    {
                        int msgid =  msg.ReceiveInt();
                        bool success = msg.ReceiveBool();
                        string log = msg.ReceiveString();
                        RemoteHandler handle = null;
                        // Lookup and removal each take the map lock, because sending threads add
                        // and remove entries; the handler itself runs outside the lock.
                        lock (NetWorkDictionary.handlerMap) NetWorkDictionary.handlerMap.TryGetValue(msgid, out handle);
                        if (handle != null)
                        {
                            handle.CallBack(msg, success);
                            // The entry is removed after the callback, so a reply whose id has no
                            // entry, such as one already answered, is ignored.
                            lock (NetWorkDictionary.handlerMap) NetWorkDictionary.handlerMap.Remove(msgid);
                        }
                        break;
                    }
                case 196611://服务器推送
                    {
                        // Push layout: id, success flag, push function name, then the arguments.
                        int msgid = msg.ReceiveInt();
                        bool success = msg.ReceiveBool();
                        string remoteFuncName = msg.ReceiveString();
                        Log.b ("push method "+ remoteFuncName+" received");

                        HashSet<RemoteHandler> pusherSet = null;
                        NetWorkDictionary.serverPusherHandlerMap.TryGetValue(remoteFuncName, out pusherSet);
                        List<System.Object> argList = null;
                        if (pusherSet != null)
                        {
                            foreach (RemoteHandler h in pusherSet)
                            {
                                if (h != null)
                                {
                                    // Only the first handler reads the arguments from msg, because
                                    // the bytes can be read only once; the others reuse that list.
                                    // All handlers under one name therefore need the same
                                    // parameter types.
                                    if (argList == null)
                                    {
                                        argList = h.PushCallBack(msg, success);
                                    }
                                    else
                                    {
                                        h.PushCallBack(argList, success);
                                    }
                                }
                            }
                        }

                        break;
                    }
            }
		}
		
	}

}
