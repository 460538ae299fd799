/*
 * Move state for a drone. On entry it tilts the drone and tweens it up to y 2.7 over 2 seconds,
 * then marks it started. Each update it wanders between random points, turning to face the target,
 * until a timer of 12 to 15 seconds sends it to the leave state.
 */
using UnityEngine;
using DG.Tweening;

[System.Serializable]
public class FSM_DroneMoveState : FSMState
{
    [System.NonSerialized]
    public DroneControl parent;

    Transform droneTrans;
    bool isFacingLeft;
    float timeLeave;
    float timeLeaveConst;
    float currentRotationZ;
    Vector2 randomPos;

    public FSM_DroneMoveState()
    {
        
    }

    public override void OnEnter()
    {
        // Only set back to false by Flip, so the move flag drops on each turn.
        parent.dataBiding.Move = true;
        timeLeaveConst = Random.Range(12f, 15f);
        parent.bodyMagnet.SetActive(true);
        droneTrans = parent.transform;
        currentRotationZ = -10;
        droneTrans.rotation = Quaternion.Euler(new Vector3(0, 0, currentRotationZ));
        // The first wander target is the drone's position once the climb ends, so wandering picks
        // a fresh point right after.
        droneTrans.DOMove(new Vector3(droneTrans.position.x, 2.7f), 2).OnComplete(()=>{
            randomPos = droneTrans.position;
            parent.isStart = true;
        });
        base.OnEnter();
    }
    public override void OnUpdate()
    {
        timeLeave += Time.deltaTime;
        // A new target is chosen only once within 0.2 units of the current one: x from -4.86 to
        // -1.13 while facing left, else from 3.76 to 6, and y from 1.2 to 2.85.
        if(Vector2.Distance(randomPos, droneTrans.position) <= 0.2f )
        {
            if(isFacingLeft)
            {
                randomPos = new Vector2(Random.Range(-4.86f, -1.13f), Random.Range(1.2f, 2.85f));
            }
            else
            {
                randomPos = new Vector2(Random.Range(3.76f, 6f), Random.Range(1.2f, 2.85f));
            }
        }
        // Turns whenever the target lies on the side the drone is not facing.
        if(randomPos.x > droneTrans.position.x && isFacingLeft)
        {
            Flip();
        }
        else if(randomPos.x < droneTrans.position.x && !isFacingLeft)
        {
            Flip();
        }
        droneTrans.position = Vector3.MoveTowards(droneTrans.position, randomPos, 3.5f * Time.deltaTime);

        // The elapsed time counts only while in this state.
        if(timeLeave >= timeLeaveConst)
        {
            parent.GoToState(parent.leaveState);
        }
        
        base.OnUpdate();
    }
    public override void OnExit()
    {
        parent.isStart = false;
        base.OnExit();
    }

    void Flip()
    {
        parent.dataBiding.Move = false;
        isFacingLeft = !isFacingLeft;
        // Mirrors the tilt: -10 becomes 10 and back again.
        currentRotationZ *= -1;
        droneTrans.rotation = Quaternion.Euler(new Vector3(0, 0, currentRotationZ));
    }
}
