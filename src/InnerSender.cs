/*
 * Builds outgoing remote calls and queues them for sending. Each call gets a new id from a static
 * counter guarded by a lock. Its delegate is wrapped in a RemoteHandler, and that handler's
 * callback coroutine is started on the delegate's MonoBehaviour target. Add writes a fixed int,
 * the id, the function name and each argument into a Message, registers the handler under the id
 * in NetWorkDictionary.handlerMap, and passes the Message to SendThread. Send runs Add on a new
 * thread and SendSync on the caller's thread.
 */
using System;
using System.Threading;
using UnityEngine;

public class InnerSender
{
    private IRemoteContext context;
    public InnerSender(IRemoteContext context)
    {
        this.context = context;
    }
    private static int autoMsgId = 0;
    private static System.Object msgIdLock = new object();
    public void Send(Delegate d, string remoteFuncName, params object[] obj)
    {
        OutMessage outMsg = CreateOutMessage(d, remoteFuncName, obj);
        new Thread(() =>
        {
            Add(outMsg);
        }).Start();
    }
    public void Send(Delegate d, Route r, string remoteFuncName, params object[] obj)
    {
        OutMessage outMsg = CreateOutMessage(d, remoteFuncName, obj);
        outMsg.route = r;
        new Thread(() =>
        {
            Add(outMsg);
        }).Start();
    }
    public void SendSync(Delegate d, string remoteFuncName, params object[] obj)
    {
        OutMessage outMsg = CreateOutMessage(d, remoteFuncName, obj);
        Add(outMsg);
    }
    private OutMessage CreateOutMessage(Delegate d, string remoteFuncName, object[] obj)
    {
        RemoteHandler h = new RemoteHandler(d, context);
        OutMessage outMsg = new OutMessage(h, remoteFuncName, obj);
        outMsg.msgId = CreateMsgId();

        // The callback coroutine is started only when the target is a MonoBehaviour; for any other
        // target none is started here.
        if (d.Target is MonoBehaviour)
        {
            MonoBehaviour b = (MonoBehaviour)d.Target;
            b.StartCoroutine_Auto(h.DoCallback());
        }

        Log.i("outMsg: id="+outMsg.msgId+" , func = "+outMsg.remoteFuncName);

        return outMsg;
    }
    public static int CreateMsgId()
    {
        lock (msgIdLock)
        {
            // Incrementing inside the lock gives ids from 1 upward, and no two callers get the
            // same one.
            ++autoMsgId;
            return autoMsgId;
        }
    }
    protected void Add(OutMessage outMsg)
	{
		Message msg = new Message();
		msg.msgId = outMsg.msgId;
        msg.route = outMsg.route;

        msg.Send(196608);
        msg.Send(outMsg.msgId);
        msg.Send(outMsg.remoteFuncName);
       
		foreach (object arg in outMsg.args)
		{
			msg.Send(arg);
		}

        lock (NetWorkDictionary.handlerMap) NetWorkDictionary.handlerMap.Add(outMsg.msgId, outMsg.handler);
		outMsg.handler.msg = msg;
		SendThread.AddMsg(msg);
        outMsg.handler.CheckWait();
    }

    /// <summary>
    /// The same Message is sent again under its own id (its bytes are cached, id included), so the
    /// handler is registered again under that id and takes the first reply that comes.
    /// </summary>
    public void Resend(RemoteHandler h,Message msg)
    {
        // The id is removed here before the new thread registers the handler under that id again.
        lock (NetWorkDictionary.handlerMap) NetWorkDictionary.handlerMap.Remove(msg.msgId);
        h.Reset();

        new Thread(() =>
        {
            lock (NetWorkDictionary.handlerMap) NetWorkDictionary.handlerMap.Add(msg.msgId, h);
            SendThread.AddMsg(msg);
            h.CheckWait();
        }).Start();        
    }
}
