/*
 * Gives per-frame time from Time.realtimeSinceStartup, which ignores Time.timeScale. The first
 * read of either property spawns a persistent object whose Update refreshes both values each
 * frame.
 */
using System;
using UnityEngine;

public class RealTime : MonoBehaviour {
    private static RealTime instance;

    private float realTime;

    private float realDelta;

    public static float time {
        get {
            if (instance == null) {
                Spawn();
            }
            return instance.realTime;
        }
    }

    public static float deltaTime {
        get {
            if (instance == null) {
                Spawn();
            }
            return instance.realDelta;
        }
    }

    private static void Spawn() {
        GameObject gameObject = new GameObject("_RealTime");
        UnityEngine.Object.DontDestroyOnLoad(gameObject);
        instance = gameObject.AddComponent<RealTime>();
        // Seeding here makes the first Update measure from spawn rather than from zero.
        instance.realTime = Time.realtimeSinceStartup;
    }

    private void Update() {
        float realtimeSinceStartup = Time.realtimeSinceStartup;
        // The clamp keeps the delta between 0 and 1, so a 3-second stall reports 1.
        realDelta = Mathf.Clamp01(realtimeSinceStartup - realTime);
        realTime = realtimeSinceStartup;
    }
}
