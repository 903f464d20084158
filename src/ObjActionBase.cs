/*
 * The base for one-shot actions. NoticePoint raises OnNoticeEvent at points along the way, and
 * NoticeActionOver raises OnActionOverEvent, then destroys the component (on by default) and, if
 * asked, its GameObject.
 */
using UnityEngine;

public class ObjActionBase:MonoBehaviour
{
    public delegate void EventHandle(object obj);
    public event EventHandle OnActionOverEvent;
    public event EventHandle OnNoticeEvent;
    public bool isAutoDestroyGameObject;
    public bool isAutoDestroy=true;
    public void NoticePoint(object obj)
    {
        if (OnNoticeEvent != null)
        {
            OnNoticeEvent(obj);
        }
    }
    public void NoticeActionOver(object obj)
    {
        if (OnActionOverEvent != null)
        {
            OnActionOverEvent(obj);
        }
        // Listeners run before the destroy calls, and Destroy is deferred to the end of the frame,
        // so a listener can still read this action.
        if (isAutoDestroy)
        {
            Destroy(this);
        }
        if (isAutoDestroyGameObject)
        {
            Destroy(gameObject);
        }
    }
}
