/*
 * Maps the Biker's states to Spine animations. Each bool property stores its flag and, when set to
 * true, plays its Inspector-named clip on track 0, replacing whatever was playing there. Setting a
 * flag to false only clears the flag and leaves the current clip running. SetupAnim must supply
 * the SkeletonAnimation before any setter is used, since every setter dereferences anim.
 */
using UnityEngine;
using Spine;
using Spine.Unity;

public class BikerDataBiding : MonoBehaviour
{
    /// <summary>
    /// Only the getters read these flags back; the animation itself is driven solely by the
    /// setters.
    /// </summary>
    private bool idle;
    private bool move;
    private bool die;
    private bool headup;
    private bool headupdie;
    private bool lightEnemy;
    /// <summary>
    /// Overwritten by SetupAnim from the controller's Awake.
    /// </summary>
    public SkeletonAnimation anim;

    /// <summary>
    /// Clip names are set in the Inspector and passed by name to SetAnimation.
    /// </summary>
    [SerializeField] private string animationIdle = string.Empty;
    [SerializeField] private string animationMove = string.Empty;
    [SerializeField] private string animationDie = string.Empty;
    [SerializeField] private string animationLight = string.Empty;

    [SerializeField] private string animationHeadup = string.Empty;
    [SerializeField] private string animationHeadupDie = string.Empty;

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
                // Die and Headupdie play once (loop false); Idle, Move, Headup and Light loop.
                anim.state.SetAnimation(0, animationDie, false);
            }
        }
    }

    public bool Headup
    {
        get
        {
            return headup;
        }
        set
        {
            headup = value;
            if (headup)
            {
                TrackEntry trackEntry =  anim.state.SetAnimation(0, animationHeadup, true);
                // The looping headup clip begins 0.4 seconds into the animation rather than at its
                // first frame.
                trackEntry.animationStart = 0.4f;
            }
        }
    }
    public bool Headupdie
    {
        get
        {
            return headupdie;
        }
        set
        {
            headupdie = value;
            if (headupdie)
            {
                anim.state.SetAnimation(0, animationHeadupDie, false);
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

    /// <summary>
    /// Called from the controller's Awake so that the states can use the flags.
    /// </summary>
    public void SetupAnim(SkeletonAnimation anim_)
    {
        anim = anim_;
    }
}
