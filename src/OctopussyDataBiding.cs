/*
 * Maps each enemy state flag to a Spine animation on track 0, using animation names set in the
 * inspector. Setting a flag to true replaces the current track 0 animation. It loops, except for
 * attack and die, which play once. Setting Arm or Attack to false falls back to the idle loop. The
 * other flags only store false and leave the animation to the next state's setter. SetupAnim must
 * supply the SkeletonAnimation before any setter runs, since every setter writes through
 * anim.state.
 */
using UnityEngine;
using Spine.Unity;


public class OctopussyDataBiding : MonoBehaviour
{
    public SkeletonAnimation anim;

    [SerializeField] private string animationIdle = string.Empty;
    [SerializeField] private string animationArm = string.Empty;
    [SerializeField] private string animationAttack = string.Empty;
    [SerializeField] private string animationMove = string.Empty;
    [SerializeField] private string animationDie = string.Empty;
    [SerializeField] private string animationLight = string.Empty;
    [SerializeField] private string animationImpact = string.Empty;

    private bool idle, move,arm,attack, die, lightEnemy,impact;

    public bool Idle
    {
        get
        {
            return idle;
        }
        set
        {
            idle = value;
            if (idle == true)
            {
                anim.state.SetAnimation(0, animationIdle, true);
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
            if (move == true)
            {
                anim.state.SetAnimation(0, animationMove, true);
            }
        }
    }

    public bool Arm
    {
        get
        {
            return arm;
        }
        set
        {
            arm = value;
            if (arm == true)
            {
                anim.state.SetAnimation(0, animationArm, true);
            }
            else
            {
                // With this fallback the arm animation is replaced as soon as the flag clears,
                // even before the next state's setter runs.
                anim.state.SetAnimation(0, animationIdle, true);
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
            if (attack == true)
            {
                // Attack plays once, and the attack state's timers, not this track, decide when
                // the state ends.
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
            if (die == true)
            {
                anim.state.SetAnimation(0, animationDie, false);
            }
        }
    }

    public bool Light
    {
        get
        {
            return lightEnemy;
        }
        set
        {
            lightEnemy = value;
            if (lightEnemy == true)
            {
                anim.state.SetAnimation(0, animationLight, true);
            }
        }
    }

    public bool Impact
    {
        get
        {
            return impact;
        }
        set
        {
            impact = value;
            if (impact == true)
            {
                anim.state.SetAnimation(0, animationImpact, true);
            }
        }
    }

    /// <summary>
    /// The control's Awake calls this with its own SkeletonAnimation before any state sets a flag.
    /// </summary>
    public void SetupAnim(SkeletonAnimation anim_)
    {
        anim = anim_;
    }

}
