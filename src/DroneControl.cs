/*
 * A drone enemy that carries the player's weapons and explosives. It takes them at mission start,
 * shows their icons trailing it, drops one of them (or gold) when hit, and keeps spawning copies
 * of itself. Awake registers its seven states, each pointing back at it; Setup fills the carried
 * ids, CreateItemFollow creates the icons, and the states drive movement and animation. Its many
 * empty overrides turn the matching EnemyControl behaviours into no-ops.
 */
using DG.Tweening;
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;

public class DroneControl : EnemyControl
{
    /// <summary>
    /// Set true by the end-mission state when its flight ends.
    /// </summary>
    public bool isEndMission;

    private ConfigExplosiveRecord configExplosive;
    private ConfigWeaponRecord configWeapon;

    public GameObject bodyMagnet;
    public Transform itemsHold;
    /// <summary>
    /// Keeps the CreateMagnet loop going; the init state sets it and the end-mission state clears
    /// it.
    /// </summary>
    public bool createChildMagnet;
    private GameObject goItemDrop;

    [NonSerialized]
    public List<DroneControl> listChildMagnet = new List<DroneControl>();

    [NonSerialized]
    public Dictionary<int, int> dicGun = new Dictionary<int, int>();
    /// <summary>
    /// A snapshot of the keys, so DropItem can pick one by index.
    /// </summary>
    private List<int> listGunID;
    [NonSerialized]
    public Dictionary<int, int> dicExplosive = new Dictionary<int, int>();
    private List<int> listExplosiveID;

    [NonSerialized]
    public List<ItemFollowMagnetControl> listItem = new List<ItemFollowMagnetControl>();

    public FSM_DroneInitState initState;
    public FSM_DroneEndMissionState endState;
    public FSM_DroneLeaveState leaveState;
    public FSM_DroneMoveState moveState;
    public FSM_DroneIdleState idleState;
    public FSM_DroneGiveBackItem giveBackState;
    public FSM_DroneDieState dieState;

    public DroneDataBiding dataBiding;

    private void Awake()
    {
        AddState(initState);
        initState.parent = this;
        AddState(moveState);
        moveState.parent = this;
        AddState(leaveState);
        leaveState.parent = this;
        AddState(endState);
        endState.parent = this;
        AddState(idleState);
        idleState.parent = this;
        AddState(giveBackState);
        giveBackState.parent = this;
        AddState(dieState);
        dieState.parent = this;
    }

    /// <summary>
    /// Each key must be new to this drone, since Dictionary.Add throws on a duplicate; calling
    /// Setup twice on the same drone would trigger that.
    /// </summary>
    public void Setup(Dictionary<int, int> _dicGun, Dictionary<int, int> _dicExplosive)
    {
        isEndMission = false;

        foreach (var pair in _dicGun)
        {
            dicGun.Add(pair.Key, 0);
        }
        listGunID = new List<int>(dicGun.Keys);

        foreach (var pair in _dicExplosive)
        {
            dicExplosive.Add(pair.Key, 0);
        }
        listExplosiveID = new List<int>(dicExplosive.Keys);

        // A random order from 0 to 12, which dropped items reuse.
        render.sortingOrder = UnityEngine.Random.Range(0, 13);
        isFly = false;
    }

    /// <summary>
    /// Creates one icon per gun, then one per explosive, in that order; the end-mission state
    /// releases them in listItem order.
    /// </summary>
    public void CreateItemFollow()
    {
        foreach(var pair in dicGun)
        {
            GameObject go = Instantiate(Resources.Load("Ingame/ItemMagnet", typeof(GameObject))) as GameObject;
            configWeapon = ConfigManager.configWeapon.GetRecord(pair.Key);
            Sprite icon = Resources.Load<Sprite>("image/Weapon/" + configWeapon.name);
            go.GetComponent<ItemFollowMagnetControl>().Setup(icon, itemsHold);
            listItem.Add(go.GetComponent<ItemFollowMagnetControl>());
        }
        foreach (var pair in dicExplosive)
        {
            GameObject go = Instantiate(Resources.Load("Ingame/ItemMagnet", typeof(GameObject))) as GameObject;
            configExplosive = ConfigManager.configExplosive.GetRecord(pair.Key);
            Sprite icon = Resources.Load<Sprite>("image/Explosion/" + configExplosive.name);
            go.GetComponent<ItemFollowMagnetControl>().Setup(icon, itemsHold);
            listItem.Add(go.GetComponent<ItemFollowMagnetControl>());
        }
    }

    /// <summary>
    /// Any hit, whatever the damage, drops an item and kills the drone.
    /// </summary>
    public override void OnApplyDamage(float damage, BodyType typeBody, bool _canHeadshot, DamageType _damageType = DamageType.Normal)
    {
        DropItem();
        GoToState(dieState);
    }

    public override void LightDamage(float damage, float _timeEffect)
    {
        DropItem();
        GoToState(dieState);
    }

    /// <summary>
    /// random is 0 or 1. With nothing carried, gold drops. Otherwise 0 prefers an explosive and 1
    /// prefers a gun, and each falls back to the other kind when the preferred kind is absent.
    /// Example: random 1 with no guns and two explosives picks listExplosiveID[0] or
    /// listExplosiveID[1].
    /// </summary>
    private void DropItem()
    {
        int random = UnityEngine.Random.Range(0, 2);
        if (dicGun.Count <= 0 && dicExplosive.Count <= 0)
        {
            SingletonMono<ControlMissionManager>.instance.CreateItemGold(ConfigManager.configDefault.goldDropDailyIngameValue, goItemDrop, itemsHold.position, render.sortingOrder);
        }
        else if ((random == 0 && dicExplosive.Count > 0) || (random == 1 && dicGun.Count <= 0 && dicExplosive.Count > 0))
        {
            configExplosive = ConfigManager.configExplosive.GetRecord(listExplosiveID[UnityEngine.Random.Range(0, dicExplosive.Count)]);
            SingletonMono<ControlMissionManager>.instance.CreateItemExplosive(configExplosive, goItemDrop, itemsHold.position, render.sortingOrder);
        }
        else if ((random == 0 && dicExplosive.Count <= 0 && dicGun.Count > 0) || (random == 1 && dicGun.Count > 0))
        {
            configWeapon = ConfigManager.configWeapon.GetRecord(listGunID[UnityEngine.Random.Range(0, dicGun.Count)]);
            SingletonMono<ControlMissionManager>.instance.CreateItemWeapon(configWeapon, goItemDrop, itemsHold.position, render.sortingOrder);
        }
    }

    /// <summary>
    /// Started by name so that StopCoroutineMethod can stop it.
    /// </summary>
    public void CreateChildrenMagnet()
    {
        StartCoroutine("CreateMagnet");
    }

    public void StopCoroutineMethod()
    {
        StopCoroutine("CreateMagnet");
    }

    /// <summary>
    /// Every 8 to 11 whole seconds, clones this drone, gives the clone the same ids and sends it to
    /// idle for 1 second. The flag is checked only after each spawn, so clearing it mid-wait still
    /// lets one more clone appear; StopCoroutineMethod ends the loop at once.
    /// </summary>
    private IEnumerator CreateMagnet()
    {
        while(createChildMagnet)
        {
            yield return new WaitForSeconds(UnityEngine.Random.Range(8, 12));
            GameObject go = Instantiate(gameObject);
            DroneControl mag = go.GetComponent<DroneControl>();
            mag.Setup(dicGun, dicExplosive);
            mag.GoToState(mag.idleState, 1f);
            listChildMagnet.Add(mag);           
        }
    }

    /// <summary>
    /// These empty overrides make the matching EnemyControl actions do nothing for a drone.
    /// </summary>
    public override void Settup(ConfigEnemyRecord config_)
    {
    }

    public override void OnDamage(float damage, DamageType damageType = DamageType.Normal)
    {
    }

    public override void OnDead()
    {
    }

    public override void TransformEnemy()
    {
    }

    public override void AttackByBullet(string prefabBullet, Vector3 posShoot)
    {
    }

    public override void AttackByAnim()
    {
    }

    public override void CheckEnterGameZone()
    {
    }

    public override void PlaySound(AudioClip clipSound)
    {
    }

    public override void JumpBack(int _value)
    {
    }

    public override void OnFreeze(float timeEffect_)
    {
    }

    public override void SettupTransSorting(ConfigEnemyRecord config_, Vector3 posEnemy, int order)
    {
    }
}
