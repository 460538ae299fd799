/*
 * Turns state flags into Spine animations on track 0: setting a flag true replaces the current
 * animation. Idle, move and light loop, and die plays once. Setting false only stores the flag,
 * and anim must be supplied through SetupAnim first.
 */
using UnityEngine;

public class SuicideBobDataBiding : MonoBehaviour
{
    bool idle = false;
    bool move = false;
    bool die = false;
    bool lightEnemy = false;

    public Spine.Unity.SkeletonAnimation anim;

    /// <summary>
    /// Animation names are set in the inspector and default to empty.
    /// </summary>
    [SerializeField] string animationIdle = string.Empty;
    [SerializeField] string animationMove = string.Empty;
    [SerializeField] string animationDie = string.Empty;
    [SerializeField] string animationLight = string.Empty;

    public bool Idle
    {
        set
        {
            idle = value;
            if (idle)
            {
                anim.state.SetAnimation(0, animationIdle, true);
            }
        }
        get { return idle; }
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
        get { return move; }
    }

    public bool Die
    {
        set
        {
            die = value;
            if (die)
            {
                // Plays once with no loop, so the skeleton stays on the final frame of the death
                // animation.
                anim.state.SetAnimation(0, animationDie, false);
            }
        }
        get { return die; }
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
        get { return lightEnemy; }
    }

    /// <summary>
    /// Called from SuicideBobControl.Awake, before any state sets a flag.
    /// </summary>
    public void SetupAnim(Spine.Unity.SkeletonAnimation anim_)
    {
        anim = anim_;
    }
}
