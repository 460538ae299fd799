/*
 * Exposes suck, move and die flags whose setters start the matching Spine animation on track 0
 * when set to true. Setting a flag to false only changes the flag; the current animation keeps
 * playing until another one replaces it.
 */
using Spine.Unity;
using UnityEngine;

public class DroneDataBiding : MonoBehaviour
{
    public SkeletonAnimation anim;

    [SerializeField]
    private bool suck;
    [SerializeField]
    private string animationSuck = string.Empty;

    public bool Suck{
        get { return suck;}
        set {
            suck = value;
            if(suck)
            {
                // Loops until another animation replaces it.
                anim.state.SetAnimation(0, animationSuck, true);
            }
        }
    }

    private bool move;
    [SerializeField]
    private string animationMove = string.Empty;

    public bool Move
    {
        get { return move; }
        set
        {
            move = value;
            if(move)
            {
                anim.state.SetAnimation(0, animationMove, true);
            }
        }
    }

    private bool die;
    [SerializeField]
    private string animationDie = string.Empty;

    public bool Die
    {
        get { return die; }
        set
        {
            die = value;
            if(die)
            {
                // Plays once, without looping.
                anim.state.SetAnimation(0, animationDie, false);
            }
        }
    }
}
