/*
 * Steps a Spine phone animation from appear through idle_big and move to a looping idle_small as
 * each end event arrives. The collider is enabled only once idle_small starts. Disappear disables
 * the collider and plays disappear, whose end event raises OnDisappearOver, unsubscribes and
 * destroys the object.
 */
using UnityEngine;
using Spine;
public class ShakeBigShot : MonoBehaviour
{
    public Collider myCollider;

    public SkeletonAnimation phone;
    public event EventHandle OnDisappearOver;
    public delegate void EventHandle();

    void Start()
    {
        phone.state.Event += OnAnimationEvent;

        // Shifts the object by -180 on z and keeps the collider off until the move animation ends.
        gameObject.transform.position += new Vector3(0, 0, -180);
        myCollider.enabled = false;
    }

    void OnAnimationEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        if (e.ToString() == "end")
        {

            if (state.ToString() == "appear")
            {
                phone.state.SetAnimation(0, "idle_big", false);
            }
            else if (state.ToString() == "idle_big")
            {
                phone.state.SetAnimation(0, "move", false);
            }
            else if (state.ToString() == "move")
            {
                phone.state.SetAnimation(0, "idle_small", true);
                myCollider.enabled = true;
            }
            else if (state.ToString() == "disappear")
            {
                if (OnDisappearOver != null)
                {
                    OnDisappearOver();
                }

                phone.state.Event -= OnAnimationEvent;
                Destroy(gameObject);
            }
        }
    }

    public void Disappear()
    {
        phone.state.SetAnimation(0, "disappear", false);
        myCollider.enabled = false;
    }
}
