/*
 * Defence inventory slot: removing plays the base tap sound, unequips its item, then refreshes the
 * defence tab and the defence inventory.
 */
using UnityEngine;

public class DefenseSlot : Slot
{
    public override void TapRemoveItem()
    {
        base.TapRemoveItem();
        SingletonMono<DataController>.instance.UnEquipDefense(itemId, () =>
        {
            shopControl.center.defenseTab.CheckDefence();
            shopControl.right.defenseInventory.SetupInventoryDefense();
        });
    }
}
