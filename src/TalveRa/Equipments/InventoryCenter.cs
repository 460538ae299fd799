using System.Collections.Generic;
using UnityEngine;

namespace TalveRa.Equipments
{
    /// <summary>The shop's middle panel: the weapon, explosive and defence tabs with their buttons and contents.</summary>
    public class InventoryCenter : MonoBehaviour
    {
        public List<GameObject> listTabButton = new List<GameObject>();
        public List<GameObject> tabContent = new List<GameObject>();
        public TabWeapon weaponTab;
        public TabExplosive explosiveTab;
        public TabDefense defenseTab;

        private void Awake()
        {
            weaponTab.centerInventory = this;
            explosiveTab.centerInventory = this;
            defenseTab.centerInventory = this;
        }
    }
}
