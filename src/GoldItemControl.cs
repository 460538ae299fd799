/*
 * Gold pickup. Collect aims the flight at the in-game gold display, AddValue adds its value to the
 * in-game score, and UpdateValue refreshes the gold display. Each then defers to the base
 * ItemController.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoldItemControl : ItemController
{

    public override void Setup(int value_, int id_, string name_, Sprite _itemImage)
    {
        base.Setup(value_, id_, name_, _itemImage);
    }

    public override void Collect()
    {
        targetTrans = SingletonMono<IngameUi>.instance.transGold;
        RectTransformUtility.ScreenPointToWorldPointInRectangle(rect, targetTrans.position, cam, out target);

        base.Collect();
    }

    public override void AddValue()
    {
        SingletonMono<IngameUi>.instance.scoreInGame += value;
        base.AddValue();
    }
    public override void UpdateValue()
    {
        SingletonMono<IngameUi>.instance.UpdateGold();
        base.UpdateValue();
    }
}
