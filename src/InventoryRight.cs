/*
 * Right-hand panel that holds the weapon, defence and explosive inventories. On Awake it gives
 * each one a reference back to itself. On SetupShop it rebuilds all three, then shows the one that
 * matches the requested equipment type.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class InventoryRight : MonoBehaviour
{

    [System.NonSerialized]
    public EquipView parent;
    public Inventory_Weapon weaponInventory;
    public Inventory_Defense defenseInventory;
    public Inventory_Explosive explosiveInventory;
    public Button mapBtn;
    public List<GameObject> listInventory = new List<GameObject>();

   
    private void Awake()
    {
        weaponInventory.rightInventory  = this;
        defenseInventory.rightInventory = this;
        explosiveInventory.rightInventory = this;
    }

    public void OnPlay()
    {
        ViewManager.SwitchView(ViewIndex.MapView);
    }

    public void SetupShop(EquipType equipType)
    {
        weaponInventory.SetupInventoryWeapon();
        defenseInventory.SetupInventoryDefense();
        explosiveInventory.SetupInventoryExplosive();
        // An EquipType with no case here still rebuilds all three lists, but none is explicitly
        // shown.
        switch (equipType)
        {
            case EquipType.Weapon:
                weaponInventory.ShowInventoryWeapon();
                break;
            case EquipType.Explosion:
                explosiveInventory.ShowInventoryExplosive();
                break;
            case EquipType.Defence:
                defenseInventory.ShowInventoryDefense();
                break;
        }
    }
}
