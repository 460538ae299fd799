using DG.Tweening;
using Spine;
using Spine.Unity;
using UnityEngine;

public class YololoDataBiding : MonoBehaviour
{
    public SkeletonAnimation anim = null;

    [SerializeField]
    private string animationIdle = string.Empty;
    [SerializeField]
    private string animationAttack = string.Empty;
    [SerializeField]
    private string animationMove = string.Empty;
    [SerializeField]
    private string animationDie = string.Empty;
    [SerializeField]
    private string animationChange = string.Empty;
    [SerializeField]
    private string animationLight = string.Empty;

    bool idle = false;
    bool move = false;
    bool attack = false;
    bool die = false;
    bool change = false;
    bool lightEnemy = false;

    public bool Idle
    {
        get { return idle; }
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
        get { return move; }
        set
        {
            move = value;
            if (move)
            {
                anim.state.SetAnimation(0, animationMove, true);
            }
        }
    }

    public bool Attack
    {
        get { return attack; }
        set
        {
            attack = value;
            if (attack)
            {
                anim.state.SetAnimation(0, animationAttack, false);
            }
        }
    }

    public bool Die
    {
        get { return die; }
        set
        {
            die = value;
            if (die)
            {
                anim.state.SetAnimation(0, animationDie, false);
            }

        }
    }

    public bool Change
    {
        get { return change; }
        set
        {
            change = value;
            if (change)
            {
                anim.state.SetAnimation(0, animationChange, false);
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
                anim.state.SetAnimation(0, animationLight, true);
            }

        }
    }

    public void SetupAnim(SkeletonAnimation anim_)
    {
        anim = anim_;
    }
}
