/*
 * Runs the in-game pause menu. Setup freezes time, pauses enemy audio, fills the volume sliders
 * and shows the mission label. The buttons then resume, restart, or go to the map or settings, and
 * each of these paths sets time scale back to 1 first. Slider changes apply to the audio manager
 * and the player settings at once, and WalkOut saves the settings.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PausingDialog : BaseDialog
{
    public GameObject restartBtnGO;
    public RectTransform main;
    public Slider musicVolumeBar, soundVolumeBar;
    public Text episode;

    public override void Setup(DialogParams dialogParams)
    {
        // Restart is hidden during a daily mission; OnRestart reloads a regular mission.
        if (SingletonMono<GameManager>.instance.isDailyMission)
        {
            restartBtnGO.SetActive(false);
        }
        // Volumes are stored from 0 to 1 and the sliders work from 0 to 100, so a volume of 0.75
        // shows as 75.
        musicVolumeBar.value = SingletonMono<SoundAudioManager>.instance.BGSoundVolume * 100f;
        soundVolumeBar.value = SingletonMono<SoundAudioManager>.instance.ExfSoundVolume * 100f;
        Time.timeScale = 0f;
        // Each enemy's AudioSource is paused here and unpaused in OnResume.
        foreach (var enemy in SingletonMono<DataMissionManager>.instance.lsEnemy)
        {
            enemy.audioSource.Pause();
        }
        if (SingletonMono<GameManager>.instance.isDailyMission)
        {
            episode.text = "Daily Mission";
        }
        else
        {
            ConfigMissionRecord config = ConfigManager.configMission.GetRecord(SingletonMono<GameManager>.instance.idMission);
            episode.text = config.description;
        }
        base.Setup(dialogParams);
    }

    public override void WalkIn()
    {
        main.localScale = new Vector3(0.1f, 0.1f, 1f);
        // SetUpdate(true) makes the tween use unscaled time, since time scale is 0 while paused.
        main.DOScale(1f, 0.3f).SetUpdate(true)
            .OnComplete(() =>
            {
                IsHiding = false;
            });
        base.WalkIn();
    }

    public void EnterMap()
    {
        SingletonMono<SoundAudioManager>.instance.EffectSFXPlaySingle(SingletonMono<SoundAudioManager>.instance.listEffectAudio[0]);
        SingletonMono<SoundAudioManager>.instance.BackgroundOut(1f);
        Time.timeScale = 1f;
        // Restarts the controller that matches the current mode before leaving, then loads scene 1
        // and switches to the map view once it has loaded.
        if (!SingletonMono<GameManager>.instance.isDailyMission)
        {
            SingletonMono<ControlMissionManager>.instance.Restart();
        }
        else
        {
            SingletonMono<ControlDailyMission>.instance.Restart();
        }
        DialogManager.Hide();
        SingletonMono<LoadScenceManager>.instance.LoadScence(1, () =>
        {
            ViewManager.SwitchView(ViewIndex.MapView);
        });
    }

    public void EnterSetting()
    {
        SingletonMono<SoundAudioManager>.instance.EffectSFXPlaySingle(SingletonMono<SoundAudioManager>.instance.listEffectAudio[0]);
        Time.timeScale = 1f;
        DialogManager.Hide();
        SingletonMono<SoundAudioManager>.instance.EffectSFXPlaySingle(SingletonMono<SoundAudioManager>.instance.listEffectAudio[0]);
        ViewManager.SwitchView(ViewIndex.SettingView);
    }

    public void OnRestart()
    {
        SingletonMono<SoundAudioManager>.instance.EffectSFXPlaySingle(SingletonMono<SoundAudioManager>.instance.listEffectAudio[0]);
        // Restarting costs energy. With at least 1, it reloads the mission; otherwise it opens the
        // refill dialog anchored at the restart button, and time stays frozen.
        if (SingletonMono<StartGameManager>.instance.left.Energy >= 1f)
        {
            Time.timeScale = 1f;
            SingletonMono<GameManager>.instance.isDailyMission = false;
            if (SingletonMono<ControlMissionManager>.instance != null)
            {
                SingletonMono<ControlMissionManager>.instance.Restart();
            }

            DialogManager.Hide();
            // Loads the mission whose id is the stored temp_missionID minus one.
            SingletonMono<GameManager>.instance.LoadScenceIngameByTempID(SingletonMono<DataController>.instance.PlayerDataInstance.progress.temp_missionID - 1);
        }
        else
        {
            BuyGoldDialogParam buyGoldDialogParam = new BuyGoldDialogParam(restartBtnGO.transform.position, null);
            DialogManager.Show(DialogIndex.RefillDialog, buyGoldDialogParam);
        }
    }

    /// <summary>
    /// Tiep tuc ->dong dialog pausing
    /// </summary>
    public void OnResume()
    {
        SingletonMono<SoundAudioManager>.instance.EffectSFXPlaySingle(SingletonMono<SoundAudioManager>.instance.listEffectAudio[0]);
        Time.timeScale = 1f;
        // Resumes the tweens that the pause button paused.
        DOTween.PlayAll();
        foreach (var enemy in SingletonMono<DataMissionManager>.instance.lsEnemy)
        {
            enemy.audioSource.UnPause();
        }
        DialogManager.Hide();
    }

    public void ControlMusicVolume()
    {
        PlayerSetting playerSetting = SingletonMono<DataController>.instance.PlayerDataInstance.setting;
        // The 0 to 100 slider maps back to 0 to 1, so 40 becomes 0.4. The value is written to both
        // the audio manager and the player setting, which WalkOut saves.
        float musicVolume = musicVolumeBar.value / 100;
        SingletonMono<SoundAudioManager>.instance.BGSoundVolume = musicVolume;
        playerSetting.musicVolume = musicVolume;
    }

    public void ControlSoundVolume()
    {
        PlayerSetting playerSetting = SingletonMono<DataController>.instance.PlayerDataInstance.setting;
        float soundVolume = soundVolumeBar.value / 100;
        SingletonMono<SoundAudioManager>.instance.ExfSoundVolume = soundVolume;
        playerSetting.soundVolume = soundVolume;
    }

    public override void WalkOut()
    {
        SingletonMono<DataController>.instance.SaveSetting();
        base.WalkOut();

    }
}
