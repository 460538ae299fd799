/*
 * Base card for a shop item. It holds the UI references for the unlocked and locked layouts, plus
 * the shared price and level state that subclasses such as DefenseItem fill in. Subclasses
 * override SetupItem and SetupItemProcess to load data, and override the action hooks for
 * unlocking, upgrading, buying bullets, equipping and showing details. The equip, unequip and
 * details hooks play a sound effect here. The price properties keep their labels in step with the
 * stored values.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Analytics;
public class Item : MonoBehaviour
{
    public bool                              isLocked;
    protected EquipView                      shopControl;
    /// <summary>
    /// Assigned at runtime by SetupItem, not in the inspector.
    /// </summary>
    [NonSerialized] public int               itemID;
    
    public Image                             itemImage;
    public GameObject                        itemNameObject;
    public Text                              itemName;
    public GameObject                        equippedStatus;
    public Button                            showDetails;
    public Image                             fullLevelStatus;

    public Button                            buyBulletBtn;
    public Button                            buyUpgradeBtn;

    [Header("Unlocked Object")]
    public Text                              totalBullets;
    public Text                              bulletCost;
    public Text                              upgradeCost;
    public RectTransform                     totalLevelLeft;
    public RectTransform                     currentLevelLeft;
    public RectTransform                     totalLevelRight;
    public RectTransform                     currentLevelRight;
    public GameObject                        upgradeButton;
    public GameObject                        levelDamage;
    public Button                            equipButton;

    [Header("Locked Object")]
    public Image                             lockedImage;
    public Text                              itemNameLock;
    public Text                              levelUnlockedText;
    public Button                            lockButton;
    public Text                              costToUnlock;
    public GameObject                        unlockObject;

    [NonSerialized] public bool              isEquipped;
    protected Sprite                         sprite;
    [NonSerialized] public int               itemPriority;
    protected int                            costUnlock;
    /// <summary>
    /// Level count set by the subclass and used to size the level bar.
    /// </summary>
    protected int                            totalLevel;
    protected int                            costToUpgrade;
    private int                              costToBuyBullet;

    public int CostToUpgrade
    {
        get { return costToUpgrade; }
        set
        {
            costToUpgrade = value;
            // A value of zero or below shows MAX instead of a price.
            upgradeCost.text = costToUpgrade > 0 ? CostToUpgrade.ToString("N0"): "MAX";
        }
    }

    public int CostToBuyBullet
    {
        get { return costToBuyBullet; }
        set
        {
            costToBuyBullet = value;
            // Same rule as CostToUpgrade: zero or below shows MAX.
            bulletCost.text = costToBuyBullet > 0 ? costToBuyBullet.ToString("N0") : "MAX";
        }
    }

    /// <summary>
    /// These hooks have no body, so overrides that call base gain nothing from them.
    /// </summary>
    public virtual void UnlockItem ( )
    {
       
    }

    public virtual void UpgradeWeapon ( )
    {
        
    }
    public virtual void BuyBullet ( )
    {
        
    }
    public virtual void EquipItem ( )
    {
        SingletonMono<SoundAudioManager>.instance.EffectSFXPlaySingle(SingletonMono<SoundAudioManager>.instance.listEffectAudio[2]);
    }

    public virtual void UnEquipItem ( )
    {
        SingletonMono<SoundAudioManager>.instance.EffectSFXPlaySingle(SingletonMono<SoundAudioManager>.instance.listEffectAudio[2]);
    }

    /// <summary>
    /// Switches the card from the locked layout to the unlocked one and restores the icon's full
    /// colour from the black silhouette.
    /// </summary>
    public virtual void ShowUnlockedItem()
    {
        lockedImage.gameObject.SetActive(false);
        levelUnlockedText.gameObject.SetActive(false);
        lockButton.gameObject.SetActive(false);
        unlockObject.SetActive(false);
        upgradeButton.SetActive(true);
        levelDamage.SetActive(true);
        equipButton.gameObject.SetActive(true);
        itemNameObject.SetActive(true);
        itemImage.color = new Color(1, 1, 1, 1);
    }

    public virtual void ShowDetails ( )
    {
        SingletonMono<SoundAudioManager>.instance.EffectSFXPlaySingle(SingletonMono<SoundAudioManager>.instance.listEffectAudio[0]);
    }

    public virtual void SetupItem (int _idItem)
    {
        
    }

    public virtual void SetupItemProcess()
    {
      
    }
}
