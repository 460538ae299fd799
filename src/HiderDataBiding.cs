/*
 * Maps the hider's state flags to Spine animations on track 0, with each true setter replacing the
 * clip there: idle, down and move loop, while attack and die play once. A false value is only
 * stored, except Attack, which switches back to the idle loop. HiderControl reads Down and Move to
 * decide whether damage counts, so the states set and clear these flags on entry and exit.
 */
using UnityEngine;
using Spine.Unity;
public class HiderDataBiding : MonoBehaviour
{

    private bool idle;

    private bool down;

    private bool move;

    private bool attack;
    
    private bool die;

    [SerializeField]
    private string animationIdle = string.Empty;

    [SerializeField]
    private string animationDown = string.Empty;

    [SerializeField]
    private string animationMove = string.Empty;

    [SerializeField]
    private string animationAttack = string.Empty;

    [SerializeField]
    private string animationDie = string.Empty;

    public SkeletonAnimation anim;

    public bool Idle
    {
        get
        {
            return idle;
        }
        set
        {
            idle = value;
            if (idle)
            {
                anim.state.SetAnimation(0, animationIdle, true);
            }
        }
    }

    public bool Down
    {
        get
        {
            return down;
        }
        set
        {
            down = value;
            if (down)
            {
                anim.state.SetAnimation(0, animationDown, true);
            }
        }
    }

    public bool Move
    {
        get
        {
            return move;
        }
        set
        {
            move = value;
            if (move)
            {
                anim.state.SetAnimation(0, animationMove, true);
            }
        }
    }

    public bool Attack
    {
        get
        {
            return attack;
        }
        set
        {
            attack = value;
           
            if (attack)
            {

                anim.state.SetAnimation(0, animationAttack, false);
            }
            else
            {
                anim.state.SetAnimation(0, animationIdle, true);
            }

        }
    }

    public bool Die
    {
        get
        {
            return die;
        }
        set
        {
            die = value;
            if (die)
            {
                var trackEntry = anim.state.SetAnimation(0, animationDie, false);
                // animationEnd makes the die clip stop at 0.22 s of its timeline, just after the
                // 0.2 s wait in FSM_HiderDieState before the enemy is reported.
                trackEntry.animationEnd = 0.22f;
            }
        }
    }

    public void SetupAnim(SkeletonAnimation anim_)
    {
        anim = anim_;
    }
}
