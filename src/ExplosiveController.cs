/*
 * Builds the in-game explosive items from the player's current item list. For each entry it loads
 * the weapon prefab by its config name, copies the stats for the entry's damage level, and creates
 * a drag button wired to that weapon.
 */
using System.Collections.Generic;
using UnityEngine;


public class ExplosiveController : MonoBehaviour
{
    [System.NonSerialized]
    public List<ExplosiveBehaviour> lsItem = new List<ExplosiveBehaviour>();

    public void Setup()
    {
        for (int i = 0; i < SingletonMono<DataController>.instance.PlayerDataInstance.info.itemsInfo.lsItemCurrent.Count; i++)
        {
            int itemID = SingletonMono<DataController>.instance.PlayerDataInstance.info.itemsInfo.lsItemCurrent[i].id;
            ConfigExplosiveRecord record = ConfigManager.configExplosive.GetRecord(itemID);
            // The prefab path is built from the record name, so that name has to match a prefab
            // under Resources.
            GameObject go = Instantiate(Resources.Load("Explosion/Explosion_prefab/" + record.name)) as GameObject;
            go.transform.SetParent(PlayerControl.instance.explosiveHold, false);
            go.transform.position = PlayerControl.instance.throwItemPos;
            ExplosiveBehaviour bomb = go.GetComponent<ExplosiveBehaviour>();
            bomb.explosionID = itemID;
            bomb.maxAmount = record.maxAmount;
            // level_damage indexes the upgrade table, so level 2 reads the third row for damage,
            // effect damage, time and radius.
            bomb.currentDamage = record.GetCostToUpdateDamage()[SingletonMono<DataController>.instance.PlayerDataInstance.info.itemsInfo.lsItemCurrent[i].level_damage].damage;
            bomb.damageEffect = record.GetCostToUpdateDamage()[SingletonMono<DataController>.instance.PlayerDataInstance.info.itemsInfo.lsItemCurrent[i].level_damage].damageEffect;
            bomb.timeEffect = record.GetCostToUpdateDamage()[SingletonMono<DataController>.instance.PlayerDataInstance.info.itemsInfo.lsItemCurrent[i].level_damage].timeEffect;
            bomb.radiusEffect = record.GetCostToUpdateDamage()[SingletonMono<DataController>.instance.PlayerDataInstance.info.itemsInfo.lsItemCurrent[i].level_damage].radiusEffect;
            bomb.amount = SingletonMono<DataController>.instance.PlayerDataInstance.info.itemsInfo.lsItemCurrent[i].amount;
            bomb.itemName = record.name;
            // lsItem keeps each created weapon in the order of the player's item list.
            lsItem.Add(bomb);
            GameObject dragButtonGO = Instantiate(Resources.Load("Ingame/DragButtonUseItem", typeof(GameObject))) as GameObject;
            dragButtonGO.transform.SetParent(SingletonMono<IngameUi>.instance.groupExplosionTrans, false);
         
            ItemDragIngame dragComp = dragButtonGO.GetComponent<ItemDragIngame>();
            dragComp.SetExplosive(bomb);
            // itemDragButton is assigned here, before the weapon's Start runs on a later step,
            // because StartWeapon reads it to grey the button when stock is empty.
            bomb.itemDragButton = dragComp;
            dragComp.Setup();
        }
    }
}
