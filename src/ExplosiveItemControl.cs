/*
 * Explosive pickup that, when collected, flies to its explosive's drag button and adds its value
 * to that explosive's stock. Setup finds the matching ExplosiveBehaviour by id. AddValue caps the
 * gain at the configured maximum, then writes it to the mission's dictionary when a mission mag
 * exists, or to saved player data otherwise. UpdateValue refreshes the button.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ExplosiveItemControl : ItemController
{
    ExplosiveBehaviour explosive;

    public override void Setup(int value_, int id_, string name_, Sprite _itemImage)
    {
        base.Setup(value_, id_, name_, _itemImage);
        // Matches on the base id set just above, so base.Setup must run first.
        explosive = PlayerControl.instance.explosiveController.lsItem.Find(item => item.explosionID == id);
    }

    public override void Collect()
    {
        targetTrans = explosive.itemDragButton.transform;
        // Converts the button's position into a world point in rect, used as the flight target by
        // the base Collect.
        RectTransformUtility.ScreenPointToWorldPointInRectangle(rect, targetTrans.position, cam, out target);
        base.Collect();
    }

    public override void AddValue()
    {
        int amount = 0;
        // The current stock comes from the same source that is written below, so the cap is
        // checked against the store that will be changed.
        if(SingletonMono<ControlMissionManager>.instance.mag != null)
        {
            amount = value + SingletonMono<ControlMissionManager>.instance.mag.dicExplosive[id];
        }
        else
        {
            amount = value + SingletonMono<DataController>.instance.PlayerDataInstance.info.itemsInfo.lsItemCurrent.Find(item => item.id == id).amount;
        }
        if(amount > ConfigManager.configExplosive.GetRecord(id).maxAmount)
        {
            // Trims value so the stock ends exactly at max; e.g. value 5, stock 8, max 10 gives
            // amount 13, so value becomes 5 - 3 = 2.
            value = value - (amount - ConfigManager.configExplosive.GetRecord(id).maxAmount);
        }
        if(SingletonMono<ControlMissionManager>.instance.mag != null)
        {
            SingletonMono<ControlMissionManager>.instance.mag.dicExplosive[id] += value;
        }
        else
        {
            SingletonMono<DataController>.instance.UpdateExplosive(id, value);
        }
        base.AddValue();
    }
    public override void UpdateValue()
    {
        explosive.UpdateItemDrop(value);
        // The handle can be hidden, which is what ItemDragIngame.Amount does at zero, so it is
        // shown again with a fully opaque icon.
        if(!explosive.itemDragButton.dragObject.gameObject.activeInHierarchy)
        {
            explosive.itemDragButton.dragObject.gameObject.SetActive(true);
            explosive.itemDragButton.itemImage.color = new Color(1, 1, 1, 1);
        }
        base.UpdateValue();
    }
}
