/*
 * Base inventory slot holding an item id, a sprite and a bullet count shown as text; subclasses
 * override TapRemoveItem to unequip after the base plays a tap sound.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Slot : MonoBehaviour
{
    public Button tapRemoveBtn;
    [NonSerialized] public EquipView shopControl;
    [NonSerialized] public int itemId;
    public Sprite backgroundImg, defaultBackgroundImage;
    public Image itemImage, backgroundImage;

    private int totalBullet;
    public int TotalBullet
    {
        get => totalBullet;
        set
        {
            totalBullet = value;
            // Every assignment also rewrites the text, so totalBulletText must be assigned before
            // this property is set.
            totalBulletText.text = value.ToString();
        }
    }

    public Text totalBulletText;

    public void SetupItem(int _itemId, Sprite _itemImage, int _totalBullet)
    {
        // Takes the current view as an EquipView so that later removals can refresh its tabs; the
        // explicit cast throws if another view type is current.
        shopControl = (EquipView)SingletonMono<ViewManager>.instance.currentView;
        itemImage.sprite = _itemImage;
        itemId = _itemId;
        UpdateTotalBullet(_totalBullet);
    }

    public void UpdateTotalBullet(int _totalBullet)
    {
        TotalBullet = _totalBullet;
    }

    public virtual void TapRemoveItem()
    {
        SingletonMono<SoundAudioManager>.instance.EffectSFXPlaySingle(SingletonMono<SoundAudioManager>.instance
            .listEffectAudio[2]);
    }
}
