/*
 * Moves the object in a straight line toward targetPosition at a fixed speed, then snaps onto it
 * and reports completion through the base class.
 */
using UnityEngine;

public class ObjMove : ObjActionBase
{
    public Vector3 targetPosition;
    public float speed;
    private Vector3 moveDirection;
    public bool isNeedLookAtTarget;
    void Start()
    {
        moveDirection = targetPosition - transform.position;
        // The direction is fixed here, so changing targetPosition later does not steer the object.
        moveDirection = moveDirection.normalized;
    }

    void FixedUpdate()
    {
        Vector3 pos = transform.position;
        pos += moveDirection * speed * Time.fixedDeltaTime;
        transform.position = pos;
        if (isNeedLookAtTarget)
        {
            transform.LookAt(targetPosition);
        }
        // Snaps once closer than one step: with speed 100 and a step of 0.02 s, that is 2 units. A
        // speed of 0 never passes this check.
        if (Vector3.Distance(transform.position, targetPosition) < speed * Time.fixedDeltaTime)
        {
            transform.position = targetPosition;
            NoticeActionOver(null);
        }
    }
}
