/*
 * Base for timed text sequences: Start finds the txtPos anchor and attaches a TimeDelay that calls
 * OnTimeDelayUp after 1.3 seconds at step 1. Subclasses override that handler to advance
 * timeDelayStep and call NoticeDisPlayOver to raise OnDisplayOverEvent.
 */
using UnityEngine;

public class TextShow : MonoBehaviour
{
    public delegate void EventHandle(TextShowSitu situ);
    public event EventHandle OnDisplayOverEvent;

    protected TimeDelay timeDelay;
    protected GameObject goTxt;
    protected GameObject txtPos;

    protected int timeDelayStep = 1;

    void Start()
    {
        txtPos = GameObject.Find("txtPos");

        this.timeDelay = this.gameObject.AddComponent<TimeDelay>();
        this.timeDelay.OnTimeUpEvent += new TimeDelay.EventHandle(OnTimeDelayUp);
        this.timeDelay.delaySeconds = 1.3f;
        this.timeDelayStep = 1;
    }

    protected virtual void OnTimeDelayUp(object obj)
    {
    }

    protected void NoticeDisPlayOver(TextShowSitu situ)
    {
        if (this.OnDisplayOverEvent != null)
        {
            this.OnDisplayOverEvent(situ);
        }
    }
}
