/*
 * Links the zombie's state flags to Spine animations. Setting a flag true starts its clip on track
 * 0, replacing the current one, and setting it false just stores the flag. Idle, move and light
 * loop, while attack and die play once. Clip names are serialized fields, and anim must come from
 * SetupAnim before any flag is set true.
 */
using UnityEngine;
using Spine.Unity;

public class YoloZombieDataBiding : MonoBehaviour
{
    /// <summary>
    /// Independent flags. Each state's OnExit clears its own, since setting one flag does not clear
    /// the others.
    /// </summary>
    private bool idle;
    private bool move;
    private bool attack;
    private bool die;
    private bool lightEnemy;

    public SkeletonAnimation anim;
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
                // Looping clip that lasts until the next state sets another flag.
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
                // Plays once. The attack state places the hit with a 0.3 s tween rather than with
                // the clip's end.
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
            if (die == true)
            {
                // Plays once. The die state hands the enemy to SudEnemy after 0.667 s.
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
                // Loops for as long as the light state's timer runs.
                anim.state.SetAnimation(0, animationLight, true);
            }
        }
    }
    /// <summary>
    /// Called from YoloZombieControl.Awake with the SkeletonAnimation on the same GameObject.
    /// </summary>
    public void SetupAnim(SkeletonAnimation anim_)
    {
        anim = anim_;
    }
}
