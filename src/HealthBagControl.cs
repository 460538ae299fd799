/*
 * Health bag hung under a parachute and handled as an enemy so that shots reach it. The first
 * heavy or light damage spawns a health drop item at its position. It then fades the bag and
 * parachute and destroys the parachute object. Later hits do nothing.
 */
using UnityEngine;
using DG.Tweening;

public class HealthBagControl : EnemyControl
{
    GameObject goItemDrop;
    GameObject parachuteGO;
    SpriteRenderer bagSprite;

    public SpriteRenderer parachuteSprite;
    
    /// <summary>
    /// Set by both damage paths before dropping, so one bag drops only one item however many hits
    /// land.
    /// </summary>
    bool isDamaged;

    void Awake() 
    {
        isDamaged = false;
        bagSprite = GetComponent<SpriteRenderer>();
        
        // The bag is a child of the parachute, so destroying that parent also removes the bag.
        parachuteGO = transform.parent.gameObject;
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
        goItemDrop = Instantiate(Resources.Load("ItemDrop/HealthDropItem", typeof(GameObject))) as GameObject;
        goItemDrop.transform.position = transform.position;
        // The prefab is loaded from Resources on each drop and set up with value 10 and id 100.
        goItemDrop.GetComponent<ItemController>().Setup(10, 100, "Hello", null);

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
