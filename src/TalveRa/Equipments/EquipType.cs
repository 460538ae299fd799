namespace TalveRa.Equipments
{
    /// <summary>The three kinds of gear in the shop; also the index of their tab and inventory panel.</summary>
    public enum EquipType
    {
        Weapon,
        Explosion,
        Defence
    }
}
