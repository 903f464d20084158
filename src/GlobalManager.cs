/*
 * Holds one process-wide GlobalManager and, through it, one instance each of the message, toast,
 * task-toast, server-message and event controllers. Every accessor creates its object on first
 * read and returns the same object afterwards. Code anywhere that goes through
 * GlobalManager.instance therefore shares the same controllers and, for example, the same event
 * subscriptions.
 */
using UnityEngine;

public class GlobalManager
{

    private MessageController _messageController;
    //本地toast提示
    private ToastController _toastController;

    //本地任务toast提示
    private ToastTaskContrller _toasttaskController;

    //向服务器请求消息的controller
    private MessageServerController _messageServerController;

    private EventController _eventController;

    /// <summary>
    /// Public and writable, so assigning it replaces the manager that the instance property hands
    /// out; while it is null, the next read of instance creates a fresh manager with no controllers
    /// yet.
    /// </summary>
    public static GlobalManager _instance;

    public MessageController messageController
    {
        get
        {
            if (_messageController == null)
            {
                _messageController = new MessageController();
            }
            return _messageController;
        }
    }


    public ToastController toastController
    {
        get
        {
            if (_toastController == null)
            {
                _toastController = new ToastController();
            }
            return _toastController;
        }
    }




    public ToastTaskContrller toasttaskController
    {
        get
        {
            if (_toasttaskController == null)
            {
                _toasttaskController = new ToastTaskContrller();
            }
            return _toasttaskController;
        }
    }
    public MessageServerController messageServerController
    {
        get
        {
            if (_messageServerController == null)
            {
                _messageServerController = new MessageServerController();
            }
            return _messageServerController;
        }
    }
    public EventController eventController
    {
        get
        {
            if (_eventController == null)
            {
                _eventController = new EventController();
            }
            return _eventController;
        }
    }

    public static GlobalManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GlobalManager();
            }
            return _instance;
        }
    }

}
