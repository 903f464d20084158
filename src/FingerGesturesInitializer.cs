using UnityEngine;

/// <summary>
/// Sits on the prefab a screen instantiates to get touch gestures: initView makes the
/// FingerGestures object, which outlives this one (the caller destroys the initializer).
/// </summary>
public class FingerGesturesInitializer : MonoBehaviour
{
    public FingerGestures initView()
    {
        GameObject go = new GameObject("FingerGestures");
        return go.AddComponent<FingerGestures>();
    }
}
