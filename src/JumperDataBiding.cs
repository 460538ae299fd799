using System;
using DG.Tweening;
using Spine;
using Spine.Unity;
using UnityEngine;

public class JumperDataBiding : MonoBehaviour
{
    private bool idle;
    private bool move;
    private bool die;
    private bool attack;
    private bool attackFly;
    private bool lightEnemy;
    private bool lightFly;
    public SkeletonAnimation anim;

    [SerializeField]
    private string animationIdle = string.Empty;

    [SerializeField]
    private string animationMove = string.Empty;

    [SerializeField]
    private string animationDie = string.Empty;

    [SerializeField]
    private string animationLight = string.Empty;

    [SerializeField]
    private string animationLightFly = string.Empty;

    [SerializeField]
    private string animationAttack = string.Empty;

    [SerializeField]
    private string animationAttackFly = string.Empty;

    public bool Idle
    {
        get
        {
            return this.idle;
        }
        set
        {
            this.idle = value;
            if (this.idle)
                this.anim.state.SetAnimation(0, this.animationIdle, true);
        }
    }

    public bool Move
    {
        get
        {
            return this.move;
        }
        set
        {
            this.move = value;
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

    public bool Attack
    {
        get
        {
            return this.attack;
        }
        set
        {
            this.attack = value;
            if (this.attack)
                this.anim.state.SetAnimation(0, this.animationAttack, true);
        }
    }

    public bool AttackFly
    {
        get
        {
            return this.attackFly;
        }
        set
        {
            this.attackFly = value;
            if (this.attackFly)
                this.anim.state.SetAnimation(0, this.animationAttackFly, true);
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

    public bool LightFly
    {
        get
        {
            return this.lightFly;
        }
        set
        {
            this.lightFly = value;
            if (this.lightFly)
                this.anim.state.SetAnimation(0, this.animationLightFly, true);
        }
    }
    public void SetupAnim(SkeletonAnimation anim_)
    {
        this.anim = anim_;
    }
}
