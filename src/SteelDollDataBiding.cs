/*
 * Maps state flags to Spine animations for the steel doll. Setting a flag true plays its clip on
 * track 0, replacing the current one. Idle, move, light and damage loop; attack and die play once.
 * Only attack also acts when cleared, switching back to looping idle. SetupAnim must be called
 * first.
 */
using UnityEngine;

public class SteelDollDataBiding : MonoBehaviour
{
    [SerializeField] string animationIdle = string.Empty;
    [SerializeField] string animationAttack = string.Empty;
    [SerializeField] string animationMove = string.Empty;
    [SerializeField] string animationDie = string.Empty;
    [SerializeField] string animationLight = string.Empty;
    /// <summary>
    /// Clip names are set in the inspector; each must name an animation in the skeleton data.
    /// </summary>
    [SerializeField] string animationDamage = string.Empty;

    private bool idle;
    private bool move;
    private bool attack;
    private bool die;
    private bool lightEnemy;
    private bool damage;

    public Spine.Unity.SkeletonAnimation anim;

    public bool Idle
    {
        set
        {
            idle = value;
            if(idle)
            {
                anim.state.SetAnimation(0, animationIdle, true);
            }
        }
        get
        {
            return idle;
        }
    }

    public bool Move
    {
        set
        {
            move = value;

            if (move)
            {
                anim.state.SetAnimation(0, animationMove, true);
            }
        }
        get
        {
            return move;
        }
    }

    public bool Attack
    {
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
        get
        {
            return attack;
        }
    }

    public bool Die
    {
        set
        {
            die = value;

            if (die)
            {
                anim.state.SetAnimation(0, animationDie, false);
            }
        }
        get
        {
            return die;
        }
    }

    public bool Light
    {
        set
        {
            lightEnemy = value;

            if (lightEnemy)
            {
                anim.state.SetAnimation(0, animationLight, true);
            }
        }
        get
        {
            return lightEnemy;
        }
    }

    public bool Damage
    {
        set
        {
            damage = value;

            if (damage)
            {
                // Loops for as long as the damage state lasts, which is one second when HP stays
                // above zero.
                anim.state.SetAnimation(0, animationDamage, true);
            }
        }
        get
        {
            return damage;
        }
    }

    public void SetupAnim(Spine.Unity.SkeletonAnimation anim_)
    {
        anim = anim_;
    }
}
