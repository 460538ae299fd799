/*
 * Plays the big-mouth enemy's Spine animations on track 0. Each bool property stores its flag and,
 * when set to true, starts its inspector-named clip: looped for idle, move and light, and played
 * once for the head attack, arm attack and death.
 */
using UnityEngine;

public class BigMouthDataBiding : UnityEngine.MonoBehaviour
{
    [SerializeField]
    private string animationIdle = string.Empty;
    [SerializeField]
    private string animationAttackHead = string.Empty;
    [SerializeField]
    private string animationAttackArm = string.Empty;
    [SerializeField]
    private string animationMove = string.Empty;
    [SerializeField]
    private string animationDie = string.Empty;
    [SerializeField]
    private string animationBeir = string.Empty;

    [SerializeField]
    private string animationLight = string.Empty;

    private bool idle;
    private bool move;
    private bool attackHead;
    private bool attackArm;
    private bool die;
    private bool lightEnemy;



    /// <summary>
    /// Must be assigned via SetupAnim, which the control's Awake calls, before any property is set
    /// to true.
    /// </summary>
    public Spine.Unity.SkeletonAnimation anim;

    #region GETSET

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
                // Setting a property to true again restarts its clip, because the setter always
                // calls SetAnimation without checking the old flag.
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
            if (move)
            {
                anim.state.SetAnimation(0, animationMove, true);
            }
        }
    }

    /// <summary>
    /// AttackHead and AttackArm choose the two attack clips separately. Neither falls back to idle
    /// on false, so an attack clip stays on track 0 until another property is set to true.
    /// </summary>
    public bool AttackHead
    {
        get
        {
            return attackHead;
        }
        set
        {
            attackHead = value;
            if (attackHead)
            {
                anim.state.SetAnimation(0, animationAttackHead, false);
            }
        }
    }

    public bool AttackArm
    {
        get
        {
            return attackArm;
        }
        set
        {
            attackArm = value;
            if (attackArm)
            {
                anim.state.SetAnimation(0, animationAttackArm, false);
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
            if (lightEnemy)
            {
                anim.state.SetAnimation(0, animationLight, true);
            }
        }
    }
    #endregion


    public void SetupAnim(Spine.Unity.SkeletonAnimation anim_)
    {
        anim = anim_;
    }
}
