/*
 * Displays an explosive reward from the daily gift, loading its record and sprite by id, then lets
 * the base class animate it and grant the item.
 */
using UnityEngine;
using UnityEngine.UI;

public class DailyGiftItem : DailyGiftItemController
{
    public Image itemImage;
    ConfigExplosiveRecord configExplosive;

    public override void Setup(int _amount, Vector3 _posInstantiate, int idConfig, bool isEnoughDay)
    {
        configExplosive = ConfigManager.configExplosive.GetRecord(idConfig);
        itemImage.sprite = Resources.Load<Sprite>("image/Explosion/" + configExplosive.name);
        // Must follow the lookup, because base.Setup calls AddValue, which reads configExplosive.
        base.Setup(_amount, _posInstantiate, idConfig, isEnoughDay);
    }

    public override void AddValue()
    {
        SingletonMono<DataController>.instance.BuyBulletExplosive(configExplosive.id, null);
        base.AddValue();
    }
}
