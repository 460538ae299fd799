namespace TalveRa.GUI
{
    /// <summary>ViewID: must match with the view prefab name (View/&lt;name&gt;).</summary>
    public enum ViewIndex
    {
        EmptyView,
        LoadingView,
        LoadDataView,
        InitView,
        MapView,
        EquipView,
        SettingView
    }
}
