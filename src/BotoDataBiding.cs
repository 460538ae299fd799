/*
 * Holds the Spine animation names for one enemy and turns state flags into animations. Setting a
 * flag to true starts its clip on track 0, replacing whatever played there, while setting it false
 * only clears the flag. Idle, move and light loop; attack and die play once.
 */
using UnityEngine;

public class BotoDataBiding : MonoBehaviour {

    [SerializeField]
    string animationIdle = string.Empty;
    [SerializeField]
    string animationAttack = string.Empty;
    [SerializeField]
    string animationMove = string.Empty;
    [SerializeField]
    string animationDie = string.Empty;
    [SerializeField]
    string animationLight = string.Empty;
    public Spine.Unity.SkeletonAnimation anim;

    bool idle;
    public bool Idle { get { return idle; } set { idle = value; if (idle) anim.state.SetAnimation(0, animationIdle, true); } }

    bool move;
    public bool Move { get { return move; } set { move = value; if (move) anim.state.SetAnimation(0, animationMove, true); } }

    bool attack;
    public bool Attack { get { return attack; } set { attack = value; if (attack) anim.state.SetAnimation(0, animationAttack, false); } }

    bool die;
    public bool Die { get { return die; } set { die = value; if (die) anim.state.SetAnimation(0, animationDie, false); } }

    bool lightEnemy;
    public bool Light { get { return lightEnemy; } set { lightEnemy = value; if (lightEnemy) anim.state.SetAnimation(0, animationLight, true); } }
    
    /// <summary>
    /// Must run before any setter is given true, because the setters call anim.state.
    /// </summary>
    public void SetupAnim(Spine.Unity.SkeletonAnimation anim_)
    {
        anim = anim_;
    }
}
