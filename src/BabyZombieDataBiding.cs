/*
 * Turns state flags into Spine animations on track 0. Each setter stores its flag and, when the
 * flag is set to true, plays the inspector-named clip: idle, move and light loop, while melee
 * attack, ranged attack and die play once. Only the two attack flags also act when set to false,
 * switching track 0 back to the looping idle clip. Every other setter leaves the current animation
 * alone when cleared.
 */
using UnityEngine;
using Spine;

public class BabyZombieDataBiding : MonoBehaviour
{
    private bool idle;
    private bool move;
    private bool attack;
    private bool attackDistance;
    private bool die;
    private bool lightEnemy;

    /// <summary>
    /// This is assigned through SetupAnim, and every setter uses it, so it must be set before any
    /// flag is written.
    /// </summary>
    public Spine.Unity.SkeletonAnimation anim;
    [SerializeField]
    private string animationIdle = string.Empty;
    [SerializeField]
    private string animationAttack = string.Empty;
    [SerializeField]
    private string animationADistance = string.Empty;
    [SerializeField]
    private string animationMove = string.Empty;
    [SerializeField]
    private string animationDie = string.Empty;
    [SerializeField]
    private string animationLight = string.Empty;

    public bool Idle
    {
        get { return idle; }
        set
        {
            idle = value;
            if (idle)
            {
                anim.state.SetAnimation(0, animationIdle, true);
            }
        }
    }

    public bool Move
    {
        get { return move; }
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
        get { return attack; }
        set
        {
            attack = value;
            if (attack)
            {
                anim.state.SetAnimation(0, animationAttack, false);
            }
            else
            {
                // The melee attack state writes false here in OnExit, so leaving that state always
                // restarts the looping idle clip on track 0.
                anim.state.SetAnimation(0, animationIdle, true);
            }
        }
    }

    public bool AttackDistance
    {
        get { return attackDistance; }
        set
        {
            attackDistance = value;
            if (attackDistance)
            {
                anim.state.SetAnimation(0, animationADistance, false);
            }
            else
            {
                // The ranged attack state clears this flag in OnExit, which returns track 0 to the
                // idle loop.
                anim.state.SetAnimation(0, animationIdle, true);
            }
        }
    }

    public bool Die
    {
        get { return die; }
        set
        {
            die = value;
            if (die)
            {
                // The die clip plays once, and the die state's timer, not this clip, decides when
                // SudEnemy is called.
                anim.state.SetAnimation(0, animationDie, false);
            }
        }
    }

    public bool Light
    {
        get { return lightEnemy; }
        set
        {
            lightEnemy = value;
            if (lightEnemy)
            {
                anim.state.SetAnimation(0, animationLight, true);
            }
        }
    }

    public void SetupAnim(Spine.Unity.SkeletonAnimation anim_)
    {
        anim = anim_;
    }
}
