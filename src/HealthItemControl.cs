/*
 * Health pickup with timeCollect 4.5. When collected it flies to the health bar, heals 30% of max
 * health capped at max, and refreshes the HP UI. It then lowers the mission's dropped-item count
 * and destroys itself.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class HealthItemControl : ItemController
{
    public override void Setup(int value_, int id_, string name_, Sprite _itemImage)
    {
        base.Setup(value_, id_, name_, _itemImage);
        timeCollect = 4.5f;
    }

    public override void Collect()
    {
        targetTrans = SingletonMono<IngameUi>.instance.healthBar;
        RectTransformUtility.ScreenPointToWorldPointInRectangle(rect, targetTrans.position, cam, out target);

        // isCollect blocks a second tap from starting another flight, and the base sequence is
        // paused so it doesn't move the item during the flight.
        if(!isCollect)
        {
            isCollect = true;
            seq.Pause();
            origin.DOMove(target, 1).OnComplete(()=>{
                AddValue();
                UpdateValue();
                SingletonMono<DataMissionManager>.instance.numberOfItemDrop --;

                Destroy(gameObject);
            });
        }
        
    }

    public override void AddValue()
    {
        // e.g. max 100: at health 80, 80 + 30 >= 100 so health becomes 100; at health 50 it
        // becomes 80.
        if(PlayerControl.instance.health + 0.3f * PlayerControl.instance.maxHealth >= PlayerControl.instance.maxHealth)
        {
            PlayerControl.instance.health = PlayerControl.instance.maxHealth;
        }
        else
        {
            PlayerControl.instance.health += (0.3f * PlayerControl.instance.maxHealth);
        }
        base.AddValue();
    }

    public override void UpdateValue()
    {
        SingletonMono<IngameUi>.instance.UpdateHpUI();
        base.UpdateValue();
    }
}
