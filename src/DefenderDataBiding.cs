using Spine.Unity;
using UnityEngine;
using DG.Tweening;

public class DefenderDataBiding : MonoBehaviour
{
    // Animation name
    [SerializeField]
    string animationIdle = string.Empty;

    [SerializeField]
    string animationAttack = string.Empty;
    [SerializeField]
    string animationMove = string.Empty;
    [SerializeField]
    string animationDie = string.Empty;
    [SerializeField]
    string animationDieIsShield = string.Empty;
    [SerializeField]
    string animationLight = string.Empty;

    [SerializeField]
    string animationIdleShield = string.Empty;

    [SerializeField]
    string animationAttackShield = string.Empty;
    [SerializeField]
    string animationMoveShield = string.Empty;
    [SerializeField]
    string animationDieShield = string.Empty;
    [SerializeField]
    string animationLightShield = string.Empty;

    private bool idle;
    private bool move;
    private bool attack;
    private bool die;
    private bool dieIsShield;
    private bool lightEnemy;

    private bool idleShield;
    private bool moveShield;
    private bool attackShield;
    private bool dieShield;
    private bool lightShield;

    public SkeletonAnimation anim;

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

    public bool DieIsShield
    {
        get { return dieIsShield; }
        set
        {
            dieIsShield = value;
            if (dieIsShield)
                anim.state.SetAnimation(0, animationDieIsShield, false);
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

    public bool IdleShield
    {
        get { return idleShield; }
        set
        {
            idleShield = value;
            if (idleShield)
            {
                anim.state.SetAnimation(0, animationIdleShield, true);
            }
        }
    }

    public bool MoveShield
    {
        get { return moveShield; }
        set
        {
            moveShield = value;
            if (moveShield)
                anim.state.SetAnimation(0, animationMoveShield, true);
        }
    }

    public bool AttackShield
    {
        get { return attackShield; }
        set
        {
            attackShield = value;
            if (attackShield)
                anim.state.SetAnimation(0, animationAttackShield, false);
        }

    }

    public bool DieShield
    {
        get { return dieShield; }
        set
        {
            dieShield = value;
            if (dieShield)
                anim.state.SetAnimation(0, animationDieShield, false);
        }
    }

    public bool LightShield
    {
        get { return lightShield; }
        set
        {
            lightShield = value;
            if (lightShield)
                anim.state.SetAnimation(0, animationLightShield, true);
        }
    }

    public void SetupAnim(SkeletonAnimation anim_)
    {
        anim = anim_;
    }
}
