/*
 * Tracks one pending call. It holds the success and failure delegates, waits for the reply on the
 * sending side, and turns reply bytes into arguments for whichever delegate applies. For requests,
 * CheckWait blocks on flag while the receive thread's CallBack sets succeeded or error, pulses,
 * reads the arguments and invokes the delegate. When the delegate's target is a MonoBehaviour, the
 * DoCallback coroutine invokes it instead. For pushes, PushCallBack reads or reuses the arguments
 * and queues the handler on its AbsPusher.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// 处理回调
/// </summary>
public class RemoteHandler
{
	/// <summary>
	/// CheckWait locks and waits on this object, and CallBack pulses it.
	/// </summary>
	public class StatusFlag
	{
		public bool ok = false;
	}

	/// <summary>
	/// Public because AbsPusher.find compares handlers by this delegate.
	/// </summary>
	public Delegate successCallback;
	private Delegate failedCallback;

    public string remoteFuncName;
    /// <summary>
    /// Passed to OnTimeout, which wraps it in a Retryable so the same message can be resent.
    /// </summary>
    public Message msg;
	
	/// <summary>
	/// The delegate chosen by the last CallBack or PushCallBack; DoInvoke calls it with args.
	/// </summary>
	private Delegate activeDelegate;
	
	protected IRemoteContext context = null;

	private object thisLock = new object();

	public AbsPusher relatedPusher = null;
	
	//线程状态
	protected StatusFlag flag = new StatusFlag();
	/// <summary>
	/// Set by CallBack, then read by CheckWait and DoCallback. Reset clears them.
	/// </summary>
	public bool succeeded = false;
	public bool error = false;
	public bool end = false;
	
	private List<object> args = new List<object>();
	
	public RemoteHandler(Delegate success, IRemoteContext context)
	{
		successCallback = success;

        // Without an explicit failure delegate, failures go to the context's OnManagedFailed, so a
        // failed reply is read as a BizException argument.
        Action<BizException> act = context.OnManagedFailed;
        failedCallback = act;
        this.context = context;
	}
	
	public RemoteHandler(Delegate success, Delegate failed, IRemoteContext context)
	{
		successCallback = success;
		failedCallback = failed;
		this.context = context;
	}


    public void Reset()
    {
        succeeded = false;
        error = false;
        end = false;
    }

	/// <summary>
	/// Runs on the sending side. It waits first for the prompt delay, then for the timeout; a
	/// wait ends early when CallBack pulses, and is skipped once the reply is in.
	/// </summary>
	public void CheckWait()
	{
		lock(flag){
			// The flags are checked before each wait because the pulse is lost if CallBack ran
			// first. For example, a reply at 200 ms ends the first wait early and no prompt is
			// shown.
			bool repliedBeforeDelay = succeeded || error || System.Threading.Monitor.Wait (flag,context.GetWaitingDialogDelay ());
			
			if (!repliedBeforeDelay && !succeeded && !error)
			{
				context.OnShowWaiting ();
			}
			bool repliedBeforeTimeout = succeeded || error || System.Threading.Monitor.Wait (flag,context.GetWaitingTimeout ());
			if (!repliedBeforeTimeout && !succeeded && !error)
			{
                //处理超时
                context.OnTimeout(this,msg);
				return;
            }

        }
	
	}
	
	public void CallBack(ReceiveMsg msg, bool success)
	{
		// A fresh list for every reply, so earlier arguments are not carried into it.
		args = new List<object> ();
		try
		{
			lock(flag)
			{
				if (success)
				{
					succeeded = true;
				}
				else
				{
					error = true;
				}
				// Pulse wakes CheckWait, so the succeeded and error flags must be set before it.
				System.Threading.Monitor.Pulse(flag);
			}
			
			if(success)
			{
				activeDelegate= successCallback;
			}
			else
			{
				activeDelegate= failedCallback;
			}
			
			// Reads one value for each parameter of the chosen delegate, in parameter order, so
			// the delegate's signature defines what follows the reply header.
			readArg(msg,activeDelegate.Method,args);
			// end marks the arguments as ready; on success DoCallback waits for it before
			// invoking.
			end = true;
			context.OnResponseReturn();
			// A MonoBehaviour target is not invoked here on the receive thread; the DoCallback
			// coroutine invokes it on the main thread.
			if(activeDelegate.Target is MonoBehaviour)
			{
				//委托方本身是MonoBehaviour的，那么就让可视化组件自己在下次更新中处理,避免调用的不是主线程
			}
			else
			{
				DoInvoke();
			}
			
		}
		catch(Exception e)
		{
			// Any failure while reading or invoking becomes local error 100 and sets error, which
			// DoCallback treats as finished.
			BizException be = new BizException(ConsoleApplication1.ExceptionInfo.UnkownLocalException,e.Message);
			Log.e(e.Message);
			ReadResponseFailed(be);
			error = true;
		}
		
	}
	
	/// <summary>
	/// The stored arguments must match the delegate's parameters in count and type, or
	/// DynamicInvoke throws.
	/// </summary>
	public void DoInvoke()
	{
        activeDelegate.DynamicInvoke(args.ToArray());
	}

	public void ReadResponseFailed(BizException be)
	{
		context.OnReadResponseFailed(be);
    }
    
    public void ReadResponseFailed(int type, System.Object info)
	{
		BizException be = new BizException(type,info + "");
		context.OnReadResponseFailed(be);
    }

    /// <summary>
    /// 此部分为推送的处理
    /// 推送的回调其实处理流程基本相同，但是还是有一些差异，独立处理
    /// 否则此处会变得特别难读
    /// </summary>
    public List<System.Object> PushCallBack(ReceiveMsg msg, bool success)
    {
        // Reads the arguments from msg once and returns them, so ReceiveThread can hand the same
        // list to the other handlers. Errors are logged, and whatever was read so far is returned.
        try
        {
            this.args = new List<System.Object>();

            activeDelegate = success ? successCallback : failedCallback;

            readArg(msg, activeDelegate.Method, this.args);
            
            // Queued, not invoked; the pusher's coroutine calls DoInvoke later.
            relatedPusher.queue.Push(this);

        }
        catch (Exception e)
        {
            Log.e(e);
        }
        return args;
    }

    public void PushCallBack(List<System.Object> args, bool success)
    {
        try
        {
            // The list is shared with the handler that read it, not copied.
            this.args = args;
            activeDelegate = success ? successCallback : failedCallback;
            relatedPusher.queue.Push(this);
        }
        catch (Exception e)
        {
            Log.e(e);
        }
    }

    private void readArg(ReceiveMsg msg, System.Reflection.MethodInfo mi, List<object> args)
	{
		System.Reflection.ParameterInfo[] infos = mi.GetParameters();
		foreach (System.Reflection.ParameterInfo pi in infos)
		{
			Type type = pi.ParameterType;
			System.Object obj = msg.ReceiveObj(type);
            // A null from an unsupported parameter type is still added, so positions stay aligned
            // with the parameters.
            args.Add(obj);
		}
	}

	public void SendConnectionFailed(Message m)
	{
		context.OnSendConnectionFailed(this,m);
	}
	/// <summary>
	/// 回调计时协程，每隔0.5秒检查返回
	/// </summary>
	/// <returns>The callback.</returns>
	public System.Collections.IEnumerator DoCallback()
	{
		// Polls every half second. On error it invokes at once; on success it also waits for end,
		// which CallBack sets after the arguments are read.
		while (true)
		{
			if (error)
			{
				DoInvoke();
				//调用回调
				yield break;
			}
			
			if (succeeded && end)
			{
				DoInvoke();
				//调用回调
				yield break;
			}
			yield return new WaitForSeconds(0.5f);
		}
	}
}
