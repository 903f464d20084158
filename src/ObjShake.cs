/*
 * Shakes the object along x (LeftRight) or y by chaining one ObjMove per leg between two points
 * offsetDis to either side of its start. Each finished leg calls OnMoveOver, which adds the next
 * ObjMove and counts the leg in currTimes. The shake ends with a leg back to the start point, and
 * ForceStop cuts it short at any time.
 */
using UnityEngine;

public class ObjShake : MonoBehaviour
{
    public float offsetDis;
    public float speed;
    public int times;
    private Vector3 v3LeftUp;
    private Vector3 v3RightDown;
    private Vector3 v3Base;
    private int currTimes;
    private ObjMove move;
    public ObjShakeType type;

    // Use this for initialization
    void Start()
    {
        currTimes = 0;
        v3Base = transform.position;
        v3LeftUp = v3Base;
        v3RightDown = v3Base;
        if (type == ObjShakeType.LeftRight)
        {
            v3LeftUp.x -= offsetDis;
            v3RightDown.x += offsetDis;
        }
        else
        {
            v3LeftUp.y -= offsetDis;
            v3RightDown.y += offsetDis;
        }
        moveLeftUp();
        // Subscribing after moveLeftUp is required, because move is only created there.
        move.OnActionOverEvent += OnMoveOver;
    }

    private void moveLeftUp()
    {
        move = gameObject.AddComponent<ObjMove>();
        move.speed = speed ;
        move.targetPosition = v3LeftUp;
    }
    private void moveRightDown()
    {
        move = gameObject.AddComponent<ObjMove>();
        move.speed =  speed ;
        move.targetPosition = v3RightDown;
    }
    private void moveBase()
    {
        move = gameObject.AddComponent<ObjMove>();
        move.speed =  speed;
        move.targetPosition = v3Base;
    }
    public void ForceStop()
    {
        if (move != null)
        {
            move.OnActionOverEvent -= OnMoveOver;
        }
        gameObject.transform.position = v3Base;
        speed = 0;
        offsetDis = 0;
        // Setting currTimes past times makes any late OnMoveOver destroy this component instead of
        // starting another leg.
        currTimes = times+1;
        Destroy(move);
        Destroy(this);
    }

    private void OnMoveOver(object obj)
    {
        move.OnActionOverEvent -= OnMoveOver;
        // With times 2, the legs run left-up, right-down, left-up, then back to base, and the next
        // callback ends the shake: times + 2 legs in all.
        if (currTimes > times)
        {
            Destroy(this);
            return;
        }
        else if (currTimes == times)
        {
            moveBase();
        }
        else
        {
            // Start's first leg went to the left or up point, so even counts go to the right or down
            // point and odd counts to the left or up point, and the legs alternate.
            if (currTimes % 2 != 0)
            {
                moveLeftUp();
            }
            else
            {
                moveRightDown();
            }
        }
        currTimes++;
        move.OnActionOverEvent += OnMoveOver;
    }
}
