/*
 * Supply bag hung under a parachute and handled as an enemy. On the first heavy or light damage it
 * drops one to four pickups, all explosives or all weapons, around itself, then fades itself and
 * its parachute. Awake reads the player's gun and item lists from saved data. It picks a random
 * sorting order that the pickups reuse.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class ItemBagControl : EnemyControl
{
    List<GunData> lsGunCurrent;
    List<ItemData> lsItemCurrent;

    ConfigExplosiveRecord configExplosive;
    ConfigWeaponRecord configWeapon;
    GameObject goItemDrop;
    GameObject parachuteGO;
    SpriteRenderer bagSprite;

    public SpriteRenderer parachuteSprite;
    /// <summary>
    /// Set by both damage paths before dropping, so only the first hit produces drops.
    /// </summary>
    bool isDamaged;

    void Awake() 
    {
        isDamaged = false;
        bagSprite = GetComponent<SpriteRenderer>();
        
        parachuteGO = transform.parent.gameObject;

        lsGunCurrent = SingletonMono<DataController>.instance.PlayerDataInstance.info.gunsInfo.lsGunCurrent;
        lsItemCurrent = SingletonMono<DataController>.instance.PlayerDataInstance.info.itemsInfo.lsItemCurrent;
        // Integer Range excludes the max, so the order is 0 to 12.
        render.sortingOrder = Random.Range(0, 13);
        isFly = false;
    }

    public override void OnApplyDamage(float damage, BodyType typeBody, bool _canHeadshot, DamageType _damageType = DamageType.Normal)
    {
        if(!isDamaged)
        {
            isDamaged = true;
            DropItem();
            DestroyParachute();
        }
    }

    public override void LightDamage(float damage, float _timeEffect)
    {
        if(!isDamaged)
        {
            isDamaged = true;
            DropItem();
            DestroyParachute();
        }
    }
    void DropItem()
    {
        // 0 leans to explosives and 1 to weapons; integer Range gives only 0 or 1.
        int dropKind = Random.Range(0,2);

        // Explosives drop whenever items exist, unless kind 1 finds more than one gun; e.g. kind 1
        // with one gun and two items still drops explosives.
        if((dropKind == 0 && lsItemCurrent.Count > 0) || (dropKind == 1 && lsGunCurrent.Count <= 1 && lsItemCurrent.Count > 0))
        {
            
            // One explosive type is picked for the whole batch, uniformly from the player's
            // current items.
            configExplosive = ConfigManager.configExplosive.GetRecord(lsItemCurrent[UnityEngine.Random.Range(0, lsItemCurrent.Count)].id);
            // n is 1 to 4 and is drawn once when the loop starts.
            for(int i=0, n = UnityEngine.Random.Range(1,5); i< n; i++)
            {
                // Each pickup is scattered up to 0.5 units from the bag on x and y.
                Vector3 pos = new Vector3(transform.position.x + UnityEngine.Random.Range(-0.5f, 0.5f), transform.position.y + UnityEngine.Random.Range(-0.5f, 0.5f), transform.position.z);
                SingletonMono<ControlMissionManager>.instance.CreateItemExplosive(configExplosive, goItemDrop, pos, render.sortingOrder);
            }
        }
        else if((dropKind == 0 && lsItemCurrent.Count <= 0 && lsGunCurrent.Count > 1) || (dropKind == 1 && lsGunCurrent.Count > 1))
        {
            
            // Weapons need more than one gun; the range starts at 1, so the first gun in the list
            // is never picked. With no items and at most one gun, nothing drops.
            configWeapon = ConfigManager.configWeapon.GetRecord(lsGunCurrent[UnityEngine.Random.Range(1, lsGunCurrent.Count)].id);
            for(int i=0, n = UnityEngine.Random.Range(1,5); i< n; i++)
            {
                Vector3 pos = new Vector3(transform.position.x + UnityEngine.Random.Range(-0.5f, 0.5f), transform.position.y + UnityEngine.Random.Range(-0.5f, 0.5f), transform.position.z);
                SingletonMono<ControlMissionManager>.instance.CreateItemWeapon(configWeapon, goItemDrop, pos, render.sortingOrder);
            }
        }
    }
    void DestroyParachute()
    {
        parachuteSprite.DOColor(Color.clear, 0.5f);
        // The parachute object is destroyed only when the bag's 0.5 second fade finishes.
        bagSprite.DOFade(0, 0.5f).OnComplete(()=>{
            Destroy(parachuteGO);
        });
    }
    //---------------------------------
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

    public override void SettupTransSorting(ConfigEnemyRecord config_, Vector3 transEnemy, int order)
    {

    }

}
