/*
 * Turns the drainer's state flags into Spine animations on track 0. Setting a flag to true starts
 * its animation, looped for idle and light and played once for attack and die. Attack is the only
 * property that also reacts to false: it goes back to the looping idle animation.
 */
using UnityEngine;

public class DrainerDataBiding : MonoBehaviour
{
    bool idle;
    bool lightEnemy;
    bool attack;
    bool die;
    public Spine.Unity.SkeletonAnimation anim;
    [SerializeField] string animationIdle = string.Empty;
    [SerializeField] string animationLight = string.Empty;
    [SerializeField] string animationAttack = string.Empty;
    [SerializeField] string animationDie = string.Empty;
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
                // Only the animation changes here. The idle flag, which DrainerControl checks
                // before taking damage, is left as it is.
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
                anim.state.SetAnimation(0, animationDie, false);
            }
        }
    }
    public void SetupAnim(Spine.Unity.SkeletonAnimation anim_)
    {
        anim = anim_;
    }
}
