using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Boots the game: keeps the UI root across scenes, loads the player's data, then sends a new player to the intro
/// and a returning one to the main menu (with the daily gift on a new day's first start).
/// </summary>
public class StartGameManager : SingletonMono<StartGameManager>
{
    public InventoryLeft left;
    public ImageFade fadeImage;
    public float actualLeftWidth;

    protected override void Awake()
    {
        base.Awake();
        DontDestroyOnLoad(gameObject);
    }

    IEnumerator Start()
    {
        yield return null;
        ViewManager.SwitchView(ViewIndex.LoadDataView);
        SingletonMono<DataController>.instance.InitData();
    }

    public void InitDataCompleted(bool isNewPlayer)
    {
        SingletonMono<SoundAudioManager>.instance.SetupVolume();
        if (isNewPlayer)
        {
            SingletonMono<LoadScenceManager>.instance.LoadScence(3);
            return;
        }

        left.SetupShop();
        SingletonMono<AchievementManager>.instance.CheckAchievementLeft();
        SingletonMono<LoadScenceManager>.instance.LoadScence(1, () =>
        {
            ViewManager.SwitchView(ViewIndex.InitView);
            CheckDailyGift();
        });
    }

    /// <summary>On the first start of a new day: counts the days in a row (1 to 5) and shows the daily gift.</summary>
    private void CheckDailyGift()
    {
        DateTimeData dateTimeData = SingletonMono<DataController>.instance.PlayerDataInstance.dateTimeData;
        DateTime lastDateReward = DateTime.Parse(dateTimeData.lastDateReward);
        if (DateTime.UtcNow <= lastDateReward)
        {
            return;
        }

        bool inARow = DateTime.UtcNow <= lastDateReward.AddDays(1);
        // The count is kept when a bag is tapped (BagClick), with the day marked as taken.
        DialogManager.Show(DialogIndex.DailyGiftDialog, new DailyGiftDialogParams(inARow ? dateTimeData.numberOfDaysInARow % 5 + 1 : 1));
    }
}
