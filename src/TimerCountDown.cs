using UnityEngine;
using System;

public class TimerCountDown : MonoBehaviour
{
    public delegate void EventHander();
    public delegate void EventHander1(TimeSpan ts,int timeSecCurr);

    public EventHander OnOver;
    public EventHander1 OnChange;

    //剩余时间
    public TimeSpan s;

    //总秒数
    public int totalSeconds = 10;

    private float tickTimeLeft = 1;

    //是否继续
    private bool running = true;

    // Use this for initialization
    void Start()
    {
        this.s = new TimeSpan(0, 0, totalSeconds);
    }

    public void Pause()
    {
        this.running = false;
    }

    public void Resume()
    {
        this.running = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (!this.running)
        {
            return;
        }

        // tickTimeLeft starts at 1, so the first tick comes one second after enabling, and each reset
        // to 1 drops any overshoot.
        this.tickTimeLeft -= Time.deltaTime;
        if (tickTimeLeft < 0)
        {
            // At zero, OnOver fires on the following second, and then the component destroys
            // itself.
            if (this.totalSeconds > 0)
            {
                this.totalSeconds--;
                this.s = new TimeSpan(0, 0, this.totalSeconds);

                if (this.OnChange!=null)
                {
                    // Receives the remaining seconds after the decrement, for example 9 on the
                    // first tick of 10.
                    OnChange( this.s,totalSeconds);
                }

                this.tickTimeLeft = 1;
            }
            else
            {
                if (this.OnOver != null)
                {
                    this.OnOver();
                }
                Destroy(this);
            }
        }
    }
}
