/*
 * Switches the little kid's Spine animation from bool flags. Setting a flag to true replaces the
 * track 0 animation: Move and Light loop, while Die plays without looping. Setting a flag to false
 * only clears it and leaves the current animation playing. SetupAnim must supply anim before any
 * flag is set true.
 */
using UnityEngine;
using Spine.Unity;
using DG.Tweening;

public class LittleKidDataBiding : MonoBehaviour
{
    private bool move;
    private bool die;
    private bool lightEnemy;
    public SkeletonAnimation anim;

    /// <summary>
    /// Animation names are assigned in the inspector and passed straight to SetAnimation.
    /// </summary>
    [SerializeField]
    private string animationMove = string.Empty;

    [SerializeField]
    private string animationDie = string.Empty;

    [SerializeField]
    private string animationLight = string.Empty;

    public bool Move
    {
        get
        {
            return this.move;
        }
        set
        {
            this.move = value;
            // Only a true value changes the animation, so the next state's flag decides what plays
            // after this one is cleared.
            if (this.move)
                this.anim.state.SetAnimation(0, this.animationMove, true);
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
                this.anim.state.SetAnimation(0, this.animationDie, false);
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
                this.anim.state.SetAnimation(0, this.animationLight, true);
        }
    }

    public void SetupAnim(SkeletonAnimation anim_)
    {
        this.anim = anim_;
    }
}
