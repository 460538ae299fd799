/*
 * Maps a rocket zombie's move, die and light flags to Spine animations on track 0. Move and Light
 * loop, and Die plays once. A true value starts the animation and a false value only clears the
 * flag. The owning control must call SetupAnim before any flag is set, because every setter reads
 * anim.state.
 */
using UnityEngine;
using Spine.Unity;
public class RocketZombieDataBiding : MonoBehaviour
{
    /// <summary>
    /// Flags are independent; exiting states set theirs to false, but nothing else stops an
    /// animation.
    /// </summary>
    private bool  move, die, lightEnemy;
    public SkeletonAnimation anim;
    [SerializeField]
    string animationMove = string.Empty;
    [SerializeField]
    string animationDie = string.Empty;
    [SerializeField]
    string animationLight = string.Empty;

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
                // Loops for the whole flight while the move state is active.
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
                // Plays once over the die state's 0.8 s window.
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
                // Loops while the light state holds the zombie.
                anim.state.SetAnimation(0, animationLight, true);
            }
        }
    }

    public void SetupAnim(SkeletonAnimation anim_)
    {
        anim = anim_;
    }
}
