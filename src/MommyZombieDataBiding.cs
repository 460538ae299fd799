/*
 * Maps the MommyZombie's state flags onto Spine animations on track 0. Setting a flag to true
 * plays the matching clip named in the inspector, looping for idle, move, light and damage and
 * playing once for attack and die. Clearing a flag only records it, except for Attack, which falls
 * back to the looping idle clip. SetupAnim must supply the SkeletonAnimation before any setter
 * runs, as MommyZombieControl.Awake does.
 */
using Spine.Unity;
using UnityEngine;

public class MommyZombieDataBiding : MonoBehaviour
{
    private bool idle;

    private bool move;

    private bool attack;

    private bool die;

    private bool lightEnemy;

    private bool damage;

    public SkeletonAnimation anim;

    /// <summary>
    /// Clip names default to empty and are meant to be set in the inspector.
    /// </summary>
    [SerializeField]
    private string animationIdle = string.Empty;

    [SerializeField]
    private string animationAttack = string.Empty;

    [SerializeField]
    private string animationMove = string.Empty;

    [SerializeField]
    private string animationDie = string.Empty;

    [SerializeField]
    private string animationLight = string.Empty;

    [SerializeField]
    private string animationDamage = string.Empty;

    public MommyZombieDataBiding()
    {
    }

    public bool Idle
    {
        get
        {
            return this.idle;
        }
        set
        {
            this.idle = value;
            if (this.idle)
            {
                this.anim.state.SetAnimation(0, this.animationIdle, true);
            }
        }
    }

    public bool Move
    {
        get
        {
            return this.move;
        }
        set
        {
            this.move = value;
            if (this.move)
            {
                this.anim.state.SetAnimation(0, this.animationMove, true);
            }
        }
    }

    public bool Attack
    {
        get
        {
            return this.attack;
        }
        // Turning attack off plays idle at once, unlike the other flags, whose false value changes
        // nothing on screen.
        set
        {
            this.attack = value;
            if (this.attack)
            {
                this.anim.state.SetAnimation(0, this.animationAttack, false);
            }
            else
            {
                this.anim.state.SetAnimation(0, this.animationIdle, true);
            }
        }
    }

    public bool Die
    {
        get
        {
            return this.die;
        }
        set
        {
            this.die = value;
            if (this.die)
            {
                this.anim.state.SetAnimation(0, this.animationDie, false);
            }
        }
    }

    public bool Light
    {
        get
        {
            return this.lightEnemy;
        }
        set
        {
            this.lightEnemy = value;
            if (this.lightEnemy)
            {
                this.anim.state.SetAnimation(0, this.animationLight, true);
            }
        }
    }

    public bool Damage
    {
        get
        {
            return this.damage;
        }
        // Damage loops, unlike attack and die, so its clip keeps playing until another setter
        // starts a new one.
        set
        {
            this.damage = value;
            if (this.damage)
            {
                this.anim.state.SetAnimation(0, this.animationDamage, true);
            }
        }
    }

    /// <summary>
    /// Every setter uses anim, so this has to be called before any of them;
    /// MommyZombieControl.Awake does so.
    /// </summary>
    public void SetupAnim(SkeletonAnimation anim_)
    {
        this.anim = anim_;
    }
}
