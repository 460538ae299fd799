/*
 * Flies a rocket zombie in one arc toward the player position and tilts it as it goes. On the
 * first entry it creates a 9 s linear DOJump sequence and a rotation tween. On later entries it
 * resumes them, and OnExit pauses them, so light or freeze interruptions continue the same flight
 * rather than restarting it. Each physics step sends the zombie to the die state once the player x
 * has reached targetBullet's x. The move sound loops only while in this state.
 */
using UnityEngine;
using Spine.Unity;
using Spine;
using DG.Tweening;
[System.Serializable]
public class FSM_RZMoveState : FSMState
{
    [SerializeField]
    public RocketZombieControl parent;
    Transform enemyTrans;
    /// <summary>
    /// Set once and never cleared, so each instance builds its flight only one time.
    /// </summary>
    bool isJump;
    public override void OnEnter()
    {
        parent.dataBiding.Move = true;
        parent.isStart = true;
        parent.PlaySound(parent.moveSound);
        parent.audioSource.loop = true;
        if (parent.dataBiding.anim.timeScale == 0)
        {
            parent.dataBiding.anim.timeScale = 1;
        }
        enemyTrans = parent.transform;
        // On the first entry these are normally still null; on later entries they resume the
        // paused flight.
        if (parent.sequence != null)
        {
            parent.sequence.Play();
        }
        if (parent.tween != null)
        {
            parent.tween.Play();
        }
        if(!isJump)
        {
            // Height above the player shortens the tilt: at y 8 with the player at y 2 the value
            // is 6, so the tilt takes 30 − 6 = 24 s.
            float heightAbovePlayer = enemyTrans.position.y - parent.playerTrans.position.y;
            // Tilt target is the current local z angle plus 80 degrees.
            float toRota = 80 + enemyTrans.localEulerAngles.z;
            // Jump power 3 and one jump over 9 s toward where the player is now; later player
            // movement does not change the target.
            parent.sequence = enemyTrans.DOJump(parent.playerTrans.position, 3, 1, 9.0f).SetEase(Ease.Linear);
            parent.tween = enemyTrans.DOLocalRotate(new Vector3(0, 0, toRota), 30 - heightAbovePlayer);
            isJump = true;
        }
        base.OnEnter();
    }
    public override void OnFixedUpdate()
    {
        // Reaching this position means the flight has arrived, so the zombie goes to die, which
        // then takes the suicide branch.
        if(parent.playerTrans.position.x>= parent.targetBullet.position.x)
        {
            parent.GoToState(parent.dieState);
        }
        parent.CheckEnterGameZone();
        base.OnFixedUpdate();
    }
    public override void OnExit()
    {
        // Looping is turned off so the move sound does not keep playing in other states.
        parent.audioSource.loop = false;
        if (parent.sequence != null)
        {
            parent.sequence.Pause();
        }
        if (parent.tween != null)
        {
            parent.tween.Pause();
        }
        parent.isStart = false;
        parent.dataBiding.Move = false;
        base.OnExit();
    }

}
