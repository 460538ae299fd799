/*
 * Maps the seven state flags of the jumping enemy to Spine animation names set in the inspector. A
 * true value starts the clip on track 0 and replaces what was there; false only clears the flag
 * and leaves the current animation running. Idle, move and light loop, while hand, mouth, jump and
 * die play once.
 */
using UnityEngine;

public class DaddyZombieDataBiding : MonoBehaviour
{
    [SerializeField]
    private string animationIdle = string.Empty;
    [SerializeField]
    private string animationHand = string.Empty;
    [SerializeField]
    private string animationMouth = string.Empty;
    [SerializeField]
    private string animationJump = string.Empty;
    [SerializeField]
    private string animationMove = string.Empty;
    [SerializeField]
    private string animationDie = string.Empty;
    [SerializeField]
    private string animationLight = string.Empty;
    public Spine.Unity.SkeletonAnimation anim;

    private bool idle;
    public bool Idle { get { return idle; } set { idle = value; if (idle) anim.state.SetAnimation(0, animationIdle, true); } }

    bool move;
    public bool Move { get { return move; } set { move = value; if (move) anim.state.SetAnimation(0, animationMove, true); } }

    bool hand;
    public bool Hand { get { return hand; } set { hand = value; if (hand) anim.state.SetAnimation(0, animationHand, false); } }

    bool mouth;
    public bool Mouth { get { return mouth; } set { mouth = value; if (mouth) anim.state.SetAnimation(0, animationMouth, false); } }

    bool jump;
    /// <summary>
    /// The jump state sets Jump only on a fresh jump. A resumed jump starts its clip directly on
    /// anim.state instead.
    /// </summary>
    public bool Jump { get { return jump; } set { jump = value; if (jump) anim.state.SetAnimation(0, animationJump, false); } }

    bool die;
    public bool Die { get { return die; } set { die = value; if (die) anim.state.SetAnimation(0, animationDie, false); } }

    bool lightEnemy;
    public bool Light { get { return lightEnemy; } set { lightEnemy = value; if (lightEnemy) anim.state.SetAnimation(0, animationLight, true); } }
    
    /// <summary>
    /// Has to run before any setter gets true, because the setters reach the skeleton through anim.
    /// </summary>
    public void SetupAnim(Spine.Unity.SkeletonAnimation anim_)
    {
        anim = anim_;
    }
}
