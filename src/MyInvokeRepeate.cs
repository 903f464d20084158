using UnityEngine;
using System;

/// <summary>
/// Calls a callback again and again: first after delay seconds, then every interval seconds,
/// until the component is removed.
/// </summary>
public class MyInvokeRepeate : MonoBehaviour
{
    private Action callback;

    public void Begin(Action callback, float delay, float interval)
    {
        this.callback = callback;
        InvokeRepeating("Repeat", delay, interval);
    }

    void Repeat()
    {
        if (callback != null)
        {
            callback();
        }
    }
}
