/*
 * Explosive inventory slot: removing plays the base tap sound, unequips its item, then refreshes
 * the explosive tab and the explosive inventory.
 */
using UnityEngine;

public class ExlosiveSlot : Slot
{
    public override void TapRemoveItem()
    {
        base.TapRemoveItem();
        SingletonMono<DataController>.instance.UnEquipExplosive(itemId, () =>
        {
            shopControl.center.explosiveTab.CheckExplosive();
            shopControl.right.explosiveInventory.SetupInventoryExplosive();
        });
    }
}
