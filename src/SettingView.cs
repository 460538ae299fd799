/*
 * Settings screen. Two 0–100 sliders are mapped to the sound manager's 0–1 music and effect
 * volumes and to the player's saved settings. It shows the device's uuid, offers a support email,
 * and shows an account-link button only when the player is online and anonymous. Like the map
 * view, it slides the shared left panel into view.
 */
using DG.Tweening;
using NativeProtocol;
using UnityEngine;
using UnityEngine.UI;

public class SettingView : View
{
    InventoryLeft equipLeft;
    public Slider musicVolumeBar;
    public Slider soundVolumeBar;
    public GameObject linkBtnGO;
    public SendEmail email;
    public Text uuidTxt;

    void Awake()
    {
        equipLeft = SingletonMono<StartGameManager>.instance.left;
        // The link button starts hidden, and only WalkIn can show it.
        linkBtnGO.SetActive(false);
    }

    public void ClickSendEmail()
    {
        if (email.IsMailServiceAvailable())
        {
            email.SendPlainTextMail();
        }
    }

    protected override void SetupBasicComponents()
    {
        // This uses the same slide-in rule as the map view: the panel is tweened to −667 + width/2
        // only from the left of that point.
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
        // The 0–1 volumes are scaled to the slider range, so a volume of 0.8 shows as 80.
        musicVolumeBar.value = SingletonMono<SoundAudioManager>.instance.BGSoundVolume * 100;
        soundVolumeBar.value = SingletonMono<SoundAudioManager>.instance.ExfSoundVolume * 100;
        uuidTxt.text = SingletonMono<DataBaseControl>.instance.uuid;
        base.SetupBasicComponents();
    }

    public override float WalkOut()
    {
        return base.WalkOut();
    }

    public void ControlMusicVolume()
    {
        PlayerSetting playerSetting = SingletonMono<DataController>.instance.PlayerDataInstance.setting;
        // Dividing by 100 reverses the scaling: a slider at 45 sets 0.45 on both the sound manager
        // and the player settings object.
        float musicVolume = musicVolumeBar.value / 100f;
        SingletonMono<SoundAudioManager>.instance.BGSoundVolume = musicVolume;
        playerSetting.musicVolume = musicVolume;
    }

    public void ControlSoundVolume()
    {
        PlayerSetting playerSetting = SingletonMono<DataController>.instance.PlayerDataInstance.setting;
        float soundVolume = soundVolumeBar.value / 100f;
        SingletonMono<SoundAudioManager>.instance.ExfSoundVolume = soundVolume;
        playerSetting.soundVolume = soundVolume;
    }

    /// <summary>
    /// This override does not call the base WalkIn and reports a duration of 0. It only refreshes
    /// the link button: hidden when offline, and visible when online only if the current user is
    /// anonymous.
    /// </summary>
    public override float WalkIn()
    {
        linkBtnGO.SetActive(false);
        if (NPBinding.NetworkConnectivity.IsConnected)
        {
            linkBtnGO.SetActive(SingletonMono<AuthenticationControl>.instance.User.IsAnonymous);
        }
        return 0f;
    }

    public void ClickBtnLink()
    {
        SingletonMono<AuthenticationControl>.instance.OnLinkWithGameService();
    }

    public override void WalkedOut()
    {
        base.WalkedOut();
    }

    public override bool PreWalkIn()
    {
        SingletonMono<StartGameManager>.instance.fadeImage.FadeOut(0.5f);
        return base.PreWalkIn();
    }

    /// <summary>
    /// Unlike the other views, leaving settings does not start a fade.
    /// </summary>
    public override bool PreWalkOut()
    {
        return base.PreWalkOut();
    }
}
