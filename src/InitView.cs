/*
 * Handles the title screen: its buttons switch to the map, shop or settings views, and it shows
 * the achievement badge. When the view is set up, the shared left inventory panel from
 * StartGameManager slides off-screen. PreWalkIn and PreWalkOut drive the shared fade overlay in
 * step with the ViewManager transitions.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class InitView : View
{
    InventoryLeft initLeft;
    public RectTransform activeAchievement;
    public RectTransform unactiveAchievement;
    public Text numberOfAchievement;

    void Awake()
    {
        // The panel is shared by all views, so each view moves the same object rather than owning
        // one.
        initLeft = SingletonMono<StartGameManager>.instance.left;
    }

    public void OnPlay()
    {
        ViewManager.SwitchView(ViewIndex.MapView);
        SingletonMono<SoundAudioManager>.instance.EffectSFXPlaySingle(SingletonMono<SoundAudioManager>.instance.listEffectAudio[0]);
    }

    public void EnterShop()
    {
        SingletonMono<SoundAudioManager>.instance.EffectSFXPlaySingle(SingletonMono<SoundAudioManager>.instance.listEffectAudio[0]);
        EquipViewParams param = new EquipViewParams();
        ViewManager.SwitchView(ViewIndex.EquipView, param);
    }

    public void EnterSetting()
    {
        ViewManager.SwitchView(ViewIndex.SettingView);
        SingletonMono<SoundAudioManager>.instance.EffectSFXPlaySingle(SingletonMono<SoundAudioManager>.instance.listEffectAudio[0]);
    }

    protected override void SetupBasicComponents()
    {
        // The panel is tweened away only if it is at or right of −667 − width/2. With
        // actualLeftWidth 400, that threshold is −867 and the target is −1700, so a panel already
        // off-screen is left in place.
        if (initLeft.GetComponent<RectTransform>().localPosition.x >=
            (-667f - SingletonMono<StartGameManager>.instance.actualLeftWidth / 2))
        {
            Vector3 pos = initLeft.GetComponent<RectTransform>().localPosition;
            float value = pos.x;
            DOTween.To(() => value, (x) =>
            {
                value = x;
            }, -1500f - SingletonMono<StartGameManager>.instance.actualLeftWidth / 2, 0.5f).OnUpdate(() =>
            {
                // pos is read once, so y stays fixed while the tween moves x.
                initLeft.GetComponent<RectTransform>().localPosition = new Vector3(value, pos.y,0f);
            });
        } 
        
        // The sibling order decides which badge is drawn on top. Moving the active badge last puts
        // it in front, with the count of earned-but-unclaimed achievements.
        if (SingletonMono<AchievementManager>.instance.AchievementEarndLeft > 0)
        {
            activeAchievement.SetAsLastSibling();
            numberOfAchievement.text = SingletonMono<AchievementManager>.instance.AchievementEarndLeft.ToString();
        }
        else
        {
            activeAchievement.SetAsFirstSibling();
        }
        base.SetupBasicComponents();
    }

    public override void WalkedOut()
    {
        base.WalkedOut();
    }

    public void ShowAchievement()
    {
        SingletonMono<SoundAudioManager>.instance.EffectSFXPlaySingle(SingletonMono<SoundAudioManager>.instance.listEffectAudio[0]);
        // The buy-gold parameter type carries the badge's position to the achievement dialog, with
        // null for its second argument.
        BuyGoldDialogParam param = new BuyGoldDialogParam(activeAchievement.transform.position, null);
        DialogManager.Show(DialogIndex.AchievementDialog, param);
    }

    public override bool PreWalkIn()
    {
        // Entering this view clears the overlay, and leaving it dims the screen again through
        // FadeIn.
        SingletonMono<StartGameManager>.instance.fadeImage.FadeOut(0.5f);
        return base.PreWalkIn();
    }

    public override bool PreWalkOut()
    {
        SingletonMono<StartGameManager>.instance.fadeImage.FadeIn(0.5f);
        return base.PreWalkOut();
    }
}
