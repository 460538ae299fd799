/*
 * Maps a parachutist's state flags to Spine animations on track 0. Setting a flag to true starts
 * its animation at once. Idle and Light loop, and Attack, Die and Change play once. Setting a flag
 * to false only clears it, so the next state's setter is what replaces the animation. anim must be
 * assigned through SetupAnim before any setter runs.
 */
using UnityEngine;
using Spine.Unity;
public class ParachutistDataBiding : MonoBehaviour {
    /// <summary>
    /// Backing flags; more than one can be true at a time, since clearing is left to each state's
    /// OnExit.
    /// </summary>
    private bool idle, attack, die,change,lightEnemy;
    /// <summary>
    /// Its state is read by every setter, so it must be non-null before any flag is set.
    /// </summary>
    public SkeletonAnimation anim;
    

    [SerializeField]
    string animationIdle = string.Empty;
    [SerializeField]
    string animationAttack = string.Empty;
    [SerializeField]
    string animationDie = string.Empty;
    [SerializeField]
    string animationChange = string.Empty;
    [SerializeField]
    string animationLight = string.Empty;
    public bool Idle
    {
        get
        {
            return idle;
        }
        set
        {
            idle = value;
            // Only a true value starts the animation; SetAnimation replaces whatever is playing on
            // track 0.
            if (idle)
            {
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
            if (attack)
            {
                // Plays once; the attack state uses its own timers, not this animation's end, to
                // move on.
                anim.state.SetAnimation(0, animationAttack, false);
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
    public bool Change
    {
        get
        {
            return change;
        }
        set
        {
            change = value;
            if (change)
            {
                // Plays once while the change state's 0.5 s timer runs.
                anim.state.SetAnimation(0, animationChange, false);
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
                // Loops for as long as the light state holds the enemy.
                anim.state.SetAnimation(0, animationLight, true);
            }
        }
    }

    /// <summary>
    /// Called from the owning control's Awake, before any state is entered.
    /// </summary>
    public void SetupAnim(SkeletonAnimation anim_)
    {
        anim = anim_;
    }

}
