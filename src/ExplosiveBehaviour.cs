/*
 * Base for throwable items: it keeps the item's stock, damage settings, sounds and pool, and on
 * use it spends one unit and then spawns the projectile half a second later through the SpawnItem
 * override. Derived weapons create their pool in StartWeapon before calling this base, which greys
 * the item button when stock is empty.
 */
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;
using DG.Tweening;
using UnityEngine.UI;

public class ExplosiveBehaviour : MonoBehaviour
{
    [Header("Sound")]
    public AudioSource throwSFX;
    public AudioSource explosionSFX;
    [System.NonSerialized]
    public int explosionID, maxAmount, weaponType;
    [System.NonSerialized]
    public float timeEffect, radiusEffect;
    [System.NonSerialized]
    public int currentDamage, damageEffect, amount;
    [System.NonSerialized]
    public string itemName;

    public Sprite itemButtonImage;

    [System.NonSerialized]
    public Text totalAmountText;

    /// <summary>
    /// Shared lists that the projectile states and controllers fill with colliders to damage or
    /// target.
    /// </summary>
    public List<Collider2D> lsObjectOnDamageInBigArea, lsObjectOnDamageInSmallArea;
    [Header("Prefab")]
    public Transform prefabProjectile;
    [System.NonSerialized]
    public SpawnPool poolItem;

	[System.NonSerialized]
	public ItemDragIngame itemDragButton;

    public void OnSpawn(Vector3 _pos)
    {
        // With no stock nothing happens; otherwise the count, the button and the saved data each
        // drop by one before the delayed spawn.
        if (amount > 0)
        {
            PlayerControl.instance.OnUsingItem();

            amount--;
			itemDragButton.Amount = amount;
            SingletonMono<DataController>.instance.DecreaseExplosive(explosionID);
            float timer = 0;
            DOTween.To(() => timer, x => timer = x, 1, 0.5f).OnComplete(() =>
            {
                SpawnItem(_pos);
            });

        }

    }
    void Start()
    {
        StartWeapon();
    }
    public virtual void StartWeapon()
    {
		if(amount <= 0)
		{
			itemDragButton.dragObject.gameObject.SetActive(false);
			itemDragButton.itemImage.color = new Color (1, 1, 1, 0.5f);
		}
    }

    public virtual void SpawnItem(Vector3 _posTarget)
    {
        
    }

    public virtual void UpdateItemDrop(int value)
    {
        amount += value;
		itemDragButton.Amount = amount;
    }

    public virtual void RemoveAllItem()
    {
        amount = 0;
		itemDragButton.Amount = amount;
    }
}
