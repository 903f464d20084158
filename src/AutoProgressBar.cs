using UnityEngine;

/// <summary>
/// Makes a progress bar grow from empty up to the value it was just given.
/// </summary>
public class AutoProgressBar : MonoBehaviour
{
    /// <summary>Time in seconds to fill a whole bar.</summary>
    public float fullTime = 0.5f;

    private UIProgressBar bar;
    private float target;

    public static void AutoUp(UIProgressBar bar)
    {
        AutoProgressBar auto = bar.gameObject.GetComponent<AutoProgressBar>();
        if (auto == null)
        {
            auto = bar.gameObject.AddComponent<AutoProgressBar>();
        }
        auto.bar = bar;
        auto.target = bar.value;
        bar.value = 0;
        auto.enabled = true;
    }

    void Update()
    {
        bar.value = Mathf.Min(target, bar.value + Time.deltaTime / fullTime);
        if (bar.value >= target)
        {
            enabled = false;
        }
    }
}
