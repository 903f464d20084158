using UnityEngine;



public class SpineTest : MonoBehaviour
{
    public SkeletonAnimation ani;
    // Use this for initialization
    void Start()
    {
        Debug.Log(ani.renderer.material.renderQueue+"-------------");
      
        // The render queue is raised to 4001 so this Spine material draws after lower queues.
        ani.renderer.material.renderQueue = 4001;
    }

    // Update is called once per frame
    void Update()
    {
    }
}
