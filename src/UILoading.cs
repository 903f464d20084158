/*
 * Lazily creates one loading overlay from a prefab under the UI root and caches it in a static
 * field. The static methods switch the overlay and its mask and spinner sprites, which they reach
 * through UIloadingView. Show turns all three on. Mask activates only the overlay and hides both
 * sprites. Begin and Close deactivate everything. UILoadingAnimation spins its own transform in
 * 30-degree steps.
 */
using UnityEngine;

public class UILoading
{

    private static GameObject _go;
    public static GameObject go
    {
        get {
            if (_go == null)
            {
                GameObject root = UIManager.getGameObject();
                if (root == null)
                {
                    // With no UI root this returns null, so every static method skips its work,
                    // and creation is tried again on the next access.
                    return null;
                }
                GameObject prefab = Resources.Load("PrefabLight/Moudle/Messager/Prefab_Loading") as GameObject;
                _go = NGUITools.AddChild(root, prefab);
            }
            return _go;
        }
    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public static void Begin()
    {
        Debug.Log("---------begin");
        if (go != null)
        {
            go.SetActive(false);
            // getView looks up the component again on each call rather than caching it.
            getView().spMask.gameObject.SetActive(false);
            getView().spLoading.gameObject.SetActive(false);
        }
    }

    public static void Mask()
    {
        if (go != null)
        {
            go.SetActive(true);
            getView().spMask.gameObject.SetActive(false);
            getView().spLoading.gameObject.SetActive(false);
        }
    }

    public static void Show()
    {
        Debug.Log("show.....loading");
        if (go != null)
        {
            go.SetActive(true);
            getView().spMask.gameObject.SetActive(true);
            getView().spLoading.gameObject.SetActive(true);
        }
    }
    public static void Close()
    {
        if (go != null)
        {
            go.SetActive(false);
            getView().spMask.gameObject.SetActive(false);
            getView().spLoading.gameObject.SetActive(false);
        }
    }

    static UIloadingView getView()
    {
        return go.GetComponent<UIloadingView>();
    }
}

public class UILoadingAnimation : MonoBehaviour {
	private int tick = 0;
	// Use this for initialization
    void Start() {
		// The first step runs after 0.1 s and then every 0.1 s, so twelve steps make one full turn
		// every 1.2 s.
		InvokeRepeating("LoadingAnimation",0.1f,0.1f);

	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void LoadingAnimation () {
		// tick keeps growing, but Euler angles wrap, so only tick mod 12 affects the pose.
		tick++;
		transform.localRotation = Quaternion.Euler(0,0,30*-tick);
	}

}
