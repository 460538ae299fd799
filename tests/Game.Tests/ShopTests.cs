using System.Linq;
using TalveRa.Common;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>The shop (EquipView): browse, unlock, upgrade, buy, equip, unequip, details, gold and storage.</summary>
public class ShopTests : GameTest
{
    static EquipView Shop => (EquipView)ViewManager.instance.currentView;
    static PlayerData Player => DataController.instance.PlayerDataInstance;
    static WeaponItem Gun(int id) => Shop.center.weaponTab.listWeapons.Single(i => i.itemID == id);
    static ExplosiveItem Explosive(int id) => Shop.center.explosiveTab.listExplosive.Single(i => i.itemID == id);
    static DefenseItem Defence(int id) => Shop.center.defenseTab.listDefense.Single(i => i.itemID == id);

    /// <summary>A returning player who owns the given guns, explosives and (purchased, level 1) defences.</summary>
    void SeedOwner(int gold, int[] guns, int[] explosives, int[] defences)
    {
        var player = ReturningPlayer(gold);
        foreach (var id in guns) player.inventory.gunsInventory.lsGun.Add(new GunData { id = id, level_damage = 1, level_numberOfBullets = 1, totalCurrentBullets = 10 });
        foreach (var id in explosives) player.inventory.itemsInventory.lsItem.Add(new ItemData { id = id, level_damage = 1, amount = 2 });
        foreach (var id in defences) player.inventory.defendersInventory.lsDefence.Add(new DefenceData { id = id, level_defense = 1, purchased = true });
        Seed(player);
    }

    static void OpenShop()
    {
        Assert.True(GameHost.Click("ShopBtn"));
        GameHost.Wait(1);
        Assert.Equal(ViewIndex.EquipView, ViewManager.instance.currentView.viewIndex);
    }

    /// <summary>A player's tap on a button that is on screen.</summary>
    static void Tap(Button button, int times = 1)
    {
        for (int i = 0; i < times; i++)
        {
            Assert.True(button.gameObject.activeInHierarchy, button.name + " is not on screen");
            button.OnPointerClick(new PointerEventData());
            EngineHost.Step();
        }
    }

    static Button Btn(Component item, string path) => item.transform.Find(path).GetComponent<Button>();
    static int[] Ids<T>(System.Collections.Generic.List<T> slots) where T : Slot => slots.Select(s => s.itemId).ToArray();
    static int[] DefenceSlots() => Shop.right.defenseInventory.inventory.transform.Cast<Transform>()
        .Select(t => t.GetComponent<DefenseSlot>().itemId).ToArray();
    static string Stored() => JsonUtility.ToJson(Player.inventory) + JsonUtility.ToJson(Player.info);

    [Fact]
    public void TheShopOpensFromTheMainMenuAndItsTabsShowEveryItemWithItsInventory()
    {
        Seed(ReturningPlayer());
        Boot();
        OpenShop();
        var items = Shop.center.weaponTab.itemsHold.transform;
        Assert.Equal(5, items.childCount);
        Assert.True(Gun(1).equippedStatus.activeSelf);
        Assert.True(Gun(2).lockButton.gameObject.activeInHierarchy);
        Assert.Equal("2,000", Gun(2).costToUnlock.text);
        Assert.Equal(new[] { 1, -1, -1 }, Ids(Shop.right.weaponInventory.listInventorySlot));

        Assert.True(GameHost.Click("ExplosiveBtn"));
        Assert.Equal(11, Shop.center.explosiveTab.listExplosive.Count(i => i.gameObject.activeInHierarchy));
        Assert.False(items.gameObject.activeInHierarchy);
        Assert.True(Shop.right.explosiveInventory.gameObject.activeInHierarchy);
        Assert.False(Shop.right.weaponInventory.gameObject.activeInHierarchy);

        Assert.True(GameHost.Click("DefenseBtn"));
        Assert.Equal(9, Shop.center.defenseTab.listDefense.Count(i => i.gameObject.activeInHierarchy));
        Assert.Equal("SUPER CAT", Defence(6).itemNameLock.text);
        Assert.True(Shop.right.defenseInventory.gameObject.activeInHierarchy);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void AnExplosiveIsUnlockedUpgradedToTheLastLevelBoughtAndEquippedAndTheGoldFollows()
    {
        Seed(ReturningPlayer(10000));
        Boot();
        OpenShop();
        GameHost.Click("ExplosiveBtn");
        var bomb = Explosive(1);
        Tap(bomb.lockButton);
        Assert.Equal(9500, Player.inventory.gold);
        Assert.True(bomb.equipButton.gameObject.activeInHierarchy);

        Tap(bomb.buyUpgradeBtn, 4);
        Assert.Equal(9500 - 400 - 800 - 1200 - 1600, Player.inventory.gold);
        Assert.Equal(5, Player.inventory.itemsInventory.lsItem.Single().level_damage);
        Assert.False(bomb.buyUpgradeBtn.interactable);
        Assert.Equal("MAX", bomb.upgradeCost.text);

        Tap(bomb.buyBulletBtn, 2);
        Tap(bomb.equipButton);
        Assert.Equal(5500 - 200, Player.inventory.gold);
        var equipped = Assert.Single(Player.info.itemsInfo.lsItemCurrent);
        Assert.Equal((1, 5, 2), (equipped.id, equipped.level_damage, equipped.amount));
        Assert.True(bomb.equippedStatus.activeSelf);
        var slot = Shop.right.explosiveInventory.listInventorySlot[0];
        Assert.Equal((1, "2"), (slot.itemId, slot.totalBulletText.text));
        GameHost.Wait(1);
        Assert.Equal(5300.ToString("N0"), StartGameManager.instance.left.totalGoldText.text);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void AGunIsUnlockedBoughtAmmoForEquippedBesideTheDefaultGunAndUpgradedToTheLastLevel()
    {
        Seed(ReturningPlayer(100000));
        Boot();
        OpenShop();
        var bumgun = Gun(2);
        Tap(bumgun.lockButton);
        Tap(bumgun.buyBulletBtn);
        Tap(bumgun.equipButton);
        var slots = Shop.right.weaponInventory.listInventorySlot;
        Assert.Equal(new[] { 1, 2 }, Player.info.gunsInfo.lsGunCurrent.Select(g => g.id));
        Assert.Equal((2, "3"), (slots[1].itemId, slots[1].totalBulletText.text));

        Tap(bumgun.buyBulletBtn);
        Assert.Equal("6", slots[1].totalBulletText.text);
        Assert.Equal(6, Player.info.gunsInfo.lsGunCurrent[1].totalCurrentBullets);
        Assert.Equal(100000 - 2000 - 300 - 380, Player.inventory.gold);

        Tap(bumgun.buyUpgradeBtn, 9);
        Assert.Equal(10, Player.inventory.gunsInventory.lsGun[1].level_damage);
        Assert.Equal(10, Player.info.gunsInfo.lsGunCurrent[1].level_damage);
        Assert.False(bumgun.buyUpgradeBtn.interactable);
        Assert.Equal("MAX", bumgun.upgradeCost.text);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void ADefenceIsBoughtAfterUnlockingEquippedOrMountedAndUpgradedToTheLastLevel()
    {
        Seed(ReturningPlayer(100000));
        Boot();
        OpenShop();
        GameHost.Click("DefenseBtn");
        var cat = Defence(6);
        Tap(cat.lockButton);
        Assert.False(cat.equipButton.gameObject.activeSelf);
        Assert.False(cat.buyUpgradeBtn.interactable);
        Tap(cat.buyBulletBtn);
        Assert.False(cat.buyBulletBtn.interactable);
        Tap(cat.equipButton);
        Assert.Equal(6, Assert.Single(Player.info.defendersInfo.lsDefenceCurrent).id);
        Assert.Equal(6, DefenceSlots()[0]);

        Tap(cat.buyUpgradeBtn, 2);
        Assert.Equal(3, Player.info.defendersInfo.lsDefenceCurrent[0].level_defense);
        Assert.False(cat.buyUpgradeBtn.interactable);
        Assert.Equal("MAX", cat.upgradeCost.text);
        Assert.Equal(100000 - 5000 - 1500 - 2500 - 3500, Player.inventory.gold);

        var bunker = Defence(1);
        Tap(bunker.lockButton);
        Tap(bunker.buyBulletBtn);
        Assert.True(bunker.equipSttMountedGO.activeSelf);
        Assert.False(bunker.equipButton.gameObject.activeSelf);
        Assert.Equal(new[] { 6, 1 }, Player.info.defendersInfo.lsDefenceCurrent.Select(d => d.id));
        Assert.Equal(new[] { 6, -1 }, DefenceSlots());
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void EquippingKeepsTheDefaultGunFirstAndAtMostThreeGunsFourExplosivesAndTwoDefences()
    {
        SeedOwner(0, new[] { 2, 3, 4 }, new[] { 1, 2, 3, 4, 5 }, new[] { 6, 7, 8 });
        Boot();
        OpenShop();
        foreach (var id in new[] { 2, 3, 4 }) Tap(Gun(id).equipButton);
        GameHost.Click("ExplosiveBtn");
        foreach (var id in new[] { 1, 2, 3, 4, 5 }) Tap(Explosive(id).equipButton);
        GameHost.Click("DefenseBtn");
        foreach (var id in new[] { 6, 7, 8 }) Tap(Defence(id).equipButton);

        Assert.Equal(new[] { 1, 2, 4 }, Ids(Shop.right.weaponInventory.listInventorySlot));
        Assert.Equal(new[] { 1, 2, 4 }, Player.info.gunsInfo.lsGunCurrent.Select(g => g.id));
        Assert.True(Gun(3).equipButton.gameObject.activeSelf);
        Assert.Equal(new[] { 1, 2, 3, 5 }, Ids(Shop.right.explosiveInventory.listInventorySlot));
        Assert.True(Explosive(4).equipButton.gameObject.activeSelf);
        Assert.Equal(new[] { 6, 8 }, DefenceSlots());
        Assert.Equal(new[] { 6, 8 }, Player.info.defendersInfo.lsDefenceCurrent.Select(d => d.id));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void UnequippingByTheItemButtonOrTheSlotFreesTheSlotButNeverTheDefaultGun()
    {
        SeedOwner(0, new[] { 2 }, new[] { 1 }, new[] { 6 });
        Boot();
        OpenShop();
        Tap(Gun(2).equipButton);
        var gunSlots = Shop.right.weaponInventory.listInventorySlot;
        Tap(gunSlots[0].tapRemoveBtn);
        Tap(Btn(Gun(2), "Equipped/UnEquipX"));
        Assert.Equal(new[] { 1, -1, -1 }, Ids(gunSlots));
        Assert.True(Gun(2).equipButton.gameObject.activeSelf);
        Assert.False(Gun(1).unEquipX.activeSelf);

        GameHost.Click("ExplosiveBtn");
        Tap(Explosive(1).equipButton);
        Tap(Shop.right.explosiveInventory.listInventorySlot[0].tapRemoveBtn);
        Assert.Empty(Player.info.itemsInfo.lsItemCurrent);
        Assert.False(Explosive(1).equippedStatus.activeSelf);

        GameHost.Click("DefenseBtn");
        Tap(Defence(6).equipButton);
        Tap(Btn(Defence(6), "Equipped/UnEquipBtn"));
        Assert.Empty(Player.info.defendersInfo.lsDefenceCurrent);
        Assert.Equal(-1, DefenceSlots()[0]);
        Assert.Equal(new[] { 1 }, Player.info.gunsInfo.lsGunCurrent.Select(g => g.id));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void DetailsShowTheItemsNameAndDescriptionDarkenedWhileNotOwned()
    {
        Seed(ReturningPlayer());
        Boot();
        OpenShop();
        Tap(Gun(2).showDetails);
        var details = Assert.IsType<DetailsDialog>(DialogManager.CurrentDialog());
        Assert.Equal("Bumgun", details.nameText.text);
        Assert.Equal(ConfigManager.configWeapon.GetRecord(2).description, details.descritption.text);
        Assert.Equal(new Color(0, 0, 0, .5f), details.itemImage.color);
        GameHost.Click("DetailsDialog(Clone)001/DeActive");
        GameHost.Wait(1);
        Assert.Null(DialogManager.CurrentDialog());

        Tap(Gun(1).showDetails);
        Assert.Equal(Color.white, ((DetailsDialog)DialogManager.CurrentDialog()).itemImage.color);
        Assert.Empty(EngineHost.Errors);
    }

    [Theory]
    [InlineData("unlock gun")]
    [InlineData("upgrade gun")]
    [InlineData("buy explosive")]
    [InlineData("unlock defence")]
    public void APurchaseWithoutEnoughGoldOpensTheGoldStoreAndChangesNothing(string purchase)
    {
        SeedOwner(50, new int[0], new[] { 1 }, new int[0]);
        Boot();
        OpenShop();
        var before = Stored();
        switch (purchase)
        {
            case "unlock gun": Tap(Gun(2).lockButton); break;
            case "upgrade gun": Tap(Gun(1).buyUpgradeBtn); break;
            case "buy explosive": GameHost.Click("ExplosiveBtn"); Tap(Explosive(1).buyBulletBtn); break;
            case "unlock defence": GameHost.Click("DefenseBtn"); Tap(Defence(6).lockButton); break;
        }
        Assert.Equal(DialogIndex.BuyGoldStoreDialog, DialogManager.CurrentDialog().dialogID);
        Assert.Equal(before, Stored());
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void TheInventoryIsAsItWasLeftAfterARestart()
    {
        Seed(ReturningPlayer(100000));
        Boot();
        OpenShop();
        Tap(Gun(2).lockButton);
        Tap(Gun(2).buyBulletBtn);
        Tap(Gun(2).equipButton);
        GameHost.Click("ExplosiveBtn");
        Tap(Explosive(1).lockButton);
        Tap(Explosive(1).buyUpgradeBtn);
        Tap(Explosive(1).buyBulletBtn);
        Tap(Explosive(1).equipButton);
        GameHost.Click("DefenseBtn");
        Tap(Defence(7).lockButton);
        Tap(Defence(7).buyBulletBtn);
        Tap(Defence(7).equipButton);
        var saved = Stored();

        Restart();
        Assert.Equal(saved, Stored());
        OpenShop();
        Assert.Equal(new[] { 1, 2, -1 }, Ids(Shop.right.weaponInventory.listInventorySlot));
        Assert.Equal("3", Shop.right.weaponInventory.listInventorySlot[1].totalBulletText.text);
        Assert.Equal(new[] { 1, -1, -1, -1 }, Ids(Shop.right.explosiveInventory.listInventorySlot));
        Assert.Equal(7, DefenceSlots()[0]);
        Assert.True(Explosive(1).equippedStatus.activeSelf);
        Assert.Equal("1", Explosive(1).totalBullets.text);
        Assert.Equal((100000 - 2000 - 300 - 500 - 400 - 100 - 6000 - 2000).ToString("N0"), StartGameManager.instance.left.totalGoldText.text);
        Assert.Empty(EngineHost.Errors);
    }
}
