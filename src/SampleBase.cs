using UnityEngine;

[RequireComponent(typeof(SampleUI))]
public class SampleBase : MonoBehaviour
{
    private SampleUI ui;

    public SampleUI UI
    {
        get
        {
            return ui;
        }
    }
    
    /// <summary>
    ///  used for script hook up
    /// </summary>
    protected virtual void Awake()
    {
        // RequireComponent keeps a SampleUI here, so ui is set before Start uses it.
        ui = GetComponent<SampleUI>();
    }

    protected virtual string GetHelpText() 
    {
        return string.Empty;
    }

    /// <summary>
    /// should call this first before set the individual variables
    /// e.g. control type, help text, etc.
    /// </summary>
    protected virtual void Start()
    {
        ui.helpText = GetHelpText();
    }

    // get world position by Camera.main
    public static Vector3 GetWorldPos(Vector2 screenPos)
    {
        Ray worldRay = Camera.main.ScreenPointToRay(screenPos);
        // Ray distance to the z = 0 plane. An origin z of -10 with a direction z of 0.5 gives 20.
        // A ray parallel to that plane divides by zero.
        float z = -worldRay.origin.z / worldRay.direction.z;
        return worldRay.GetPoint(z);
    }

    // get picked GameObject with Camera.main's raycast
    public static GameObject PickObject(Vector2 screenPos)
    {
        Ray worldRay = Camera.main.ScreenPointToRay(screenPos);
        RaycastHit hitInfo;

        if (Physics.Raycast(worldRay, out hitInfo))
        {
            return hitInfo.collider.gameObject;
        }

        // Null when the ray hits no collider.
        return null;
    }
}
