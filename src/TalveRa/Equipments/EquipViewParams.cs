namespace TalveRa.Equipments
{
    /// <summary>What the shop view is opened with.</summary>
    public class EquipViewParams
    {
    }
}
