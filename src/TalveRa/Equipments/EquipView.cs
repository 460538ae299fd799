using DG.Tweening;
using TalveRa.GUI;
using UnityEngine;

namespace TalveRa.Equipments
{
    /// <summary>The shop: the gear tabs in the middle and the equipped inventory on the right.</summary>
    public class EquipView : View
    {
        InventoryLeft equipLeft;
        public InventoryCenter center;
        public InventoryRight right;

        void Awake()
        {
            equipLeft = SingletonMono<StartGameManager>.instance.left;
        }

        protected override void SetupBasicComponents()
        {
            if (equipLeft.GetComponent<RectTransform>().localPosition.x <=
                (-667f + SingletonMono<StartGameManager>.instance.actualLeftWidth / 2))
            {
                Vector3 pos = equipLeft.GetComponent<RectTransform>().localPosition;
                float value = pos.x;
                DOTween.To(() => value, (x) =>
                {
                    value = x;
                }, -667f + SingletonMono<StartGameManager>.instance.actualLeftWidth / 2, 0.5f).OnUpdate(() =>
                {
                    equipLeft.GetComponent<RectTransform>().localPosition = new Vector3(value, pos.y, 0);
                });
            }
            equipLeft.SetupGoldPotion();

            right.parent = this;
            center.weaponTab.SetupWeapon();
            center.explosiveTab.SetupExplosive();
            center.defenseTab.SetupDefense();
            center.weaponTab.ShowTabWeapon(0);
            right.SetupShop(EquipType.Weapon);
            base.SetupBasicComponents();
        }

        public override bool PreWalkIn()
        {
            SingletonMono<StartGameManager>.instance.fadeImage.FadeOut(0.5f);
            return base.PreWalkIn();
        }

        public override bool PreWalkOut()
        {
            SingletonMono<StartGameManager>.instance.fadeImage.FadeIn(0.5f);
            return base.PreWalkOut();
        }
    }
}
