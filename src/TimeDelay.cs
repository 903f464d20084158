/*
 * Counts delaySeconds down by frame time and, on the first frame it reaches zero or less, raises
 * OnTimeUpEvent once with itself, then destroys this component only.
 */
using UnityEngine;

public class TimeDelay : MonoBehaviour
{
    public float delaySeconds;
    public delegate void EventHandle(object obj);
    public event EventHandle OnTimeUpEvent;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        this.delaySeconds -= Time.deltaTime;
        if (this.delaySeconds <= 0)
        {
            if (this.OnTimeUpEvent != null)
            {
                this.OnTimeUpEvent(this);
            }
            Destroy(this);
        }
    }
}
