using DG.Tweening;
using Spine.Unity;
using UnityEngine;

public class DancingZombieDataBiding : MonoBehaviour
{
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

    private bool idle;
    private bool move;
    private bool attack;
    private bool die;
    private bool lightEnemy;
    public SkeletonAnimation anim;

    public bool Idle
    {
        get { return idle; }
        set
        {
            idle = value;
            if (idle)
            {
                anim.timeScale = 1;
                anim.state.SetAnimation(0, animationIdle, true);
            }
            else
            {
                anim.timeScale = 0;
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
               anim.state.SetAnimation(0, animationMove, true);
        }
    }

    public bool Attack
    {
        get { return attack; }
        set
        {
            attack = value;
            if (attack)
                anim.state.SetAnimation(0, animationAttack, false);
        }

    }

    public bool Die
    {
        get { return die; }
        set 
        {
            die = value;
            if (die)
                anim.state.SetAnimation(0, animationDie, false);
        }
    }

    public bool Light
    {
        get { return lightEnemy; }
        set
        {
            lightEnemy = value;
            if (lightEnemy)
                anim.state.SetAnimation(0, animationLight, true);
        }
    }

    public void SetupAnim(SkeletonAnimation anim_)
    {
        anim = anim_;
    }
}
