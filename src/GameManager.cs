/*
 * Game-wide controller that reacts to scene loads, back-key presses, ad prompts and mission scene
 * selection. On each scene load it waits one second and hides the transparent panel. It then
 * starts music by build index, and for in-game scenes it spends one energy, extends the refill
 * time, saves energy and initializes the mission data. Update turns the Escape key into quitting,
 * closing dialogs, navigating views or pausing, depending on tutorial progress, the active scene
 * and the current dialog. In-game loads count up numberGamesInARow, and CheckWatchAds resets it
 * when an ad is shown.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : SingletonMono<GameManager>
{
    private PlayerControl player;
    public int idMission;
    public bool isOnline;
    public int winStreak;
    public Text quitTxt;
    public bool isDailyMission;
    public int numberGamesInARow;
    public GameObject transparentPanelGO;

    /// <summary>
    /// isCounting and timeCount form a one-second window after a first Escape press during the
    /// tutorial; a second press inside it quits.
    /// </summary>
    private bool isCounting;
    private float timeCount;

    private void Start()
    {
        transparentPanelGO.SetActive(false);
        // Subscribed once in Start, so the handler runs for every scene loaded afterward.
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        // A local that shadows the field; tweening it from 0 to 1 over one second only serves as a
        // delay before OnComplete runs.
        float timeCount = 0;

        DOTween.To(() => timeCount,
            x => timeCount = x,
            1, 1
        ).OnComplete(() =>
        {
            SingletonMono<GameManager>.instance.ToggleTransparentGO(false);

            if(scene.buildIndex == 1)
            {
                SingletonMono<SoundAudioManager>.instance.BackgroundPlaySingle(SingletonMono<SoundAudioManager>.instance.listBackgroundAudio[0], 0.8f, 5);
            }
            else if(scene.buildIndex == 2 || scene.buildIndex == 6 || scene.buildIndex == 7 || scene.buildIndex == 8)
            {
                SingletonMono<SoundAudioManager>.instance.BackgroundPlaySingle(SingletonMono<SoundAudioManager>.instance.listBackgroundAudio[1], 0.3f, 5);
                SingletonMono<StartGameManager>.instance.left.Energy--;
                // If the refill time has already passed, it restarts from now plus
                // timeRecoveryNeedle seconds; otherwise it is pushed back by that amount. With 300
                // seconds, a past time becomes now+300, and now+600 becomes now+900.
                SingletonMono<StartGameManager>.instance.left.timeToRefillFull = DateTime.UtcNow > SingletonMono<StartGameManager>.instance.left.timeToRefillFull ? DateTime.UtcNow + TimeSpan.FromSeconds(ConfigManager.configDefault.timeRecoveryNeedle) : SingletonMono<StartGameManager>.instance.left.timeToRefillFull + TimeSpan.FromSeconds(ConfigManager.configDefault.timeRecoveryNeedle);
                SingletonMono<DataController>.instance.SaveEnergy();
                SingletonMono<DataMissionManager>.instance.Init();

                numberGamesInARow++;
            }
            else if(scene.buildIndex == 3)
            {
                ViewManager.SwitchView(ViewIndex.EmptyView);
            }
            else if(scene.buildIndex == 4)
            {
                SingletonMono<SoundAudioManager>.instance.BackgroundPlaySingle(SingletonMono<SoundAudioManager>.instance.listBackgroundAudio[1], 0.3f, 5);
            }
        });
    }

    public void ToggleTransparentGO(bool isActive)
    {
        transparentPanelGO.SetActive(isActive);
    }

    public void CheckWatchAds()
    {
        // An ad is tried only when the player's progress allows ads and at least three in-game
        // loads have happened. If no video is ready the counter is kept, so the next call retries.
        if (SingletonMono<DataController>.instance.PlayerDataInstance.progress.isWatchAds && numberGamesInARow >= 3)
        {
            if (!Advertisement.IsReady("video")) return;

            numberGamesInARow = 0;
            Advertisement.Show("video");
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && SingletonMono<DataController>.instance.PlayerDataInstance != null)
        {
            // Until the tutorial ends, Escape only quits: the first press shows the fading quit
            // text and opens the window, and a second press within one second calls
            // Application.Quit.
            if (!SingletonMono<DataController>.instance.PlayerDataInstance.progress.isEndTutorial)
            {
                if (isCounting)
                {
                    Application.Quit();
                    isCounting = false;
                }
                else
                {
                    isCounting = true;
                    timeCount = 0;

                    quitTxt.gameObject.SetActive(true);
                    quitTxt.color = Color.white;
                    quitTxt.DOFade(0, 1).SetEase(Ease.InQuart).
                        OnComplete(() => {
                            quitTxt.gameObject.SetActive(false);
                        });
                }
            }
            else
            {
                // In the menu scene Escape first hides an open dialog that is not already hiding.
                // Otherwise it asks to quit from InitView, or returns to InitView from the map,
                // equip or setting views, but only once the current view has loaded.
                if (SceneManager.GetActiveScene().name == "BufferData")
                {
                    if (DialogManager.CurrentDialog() != null && DialogManager.CurrentDialog().gameObject.activeInHierarchy && !DialogManager.CurrentDialog().IsHiding)
                    {
                        DialogManager.CurrentDialog().HideDialog();
                    }
                    else
                    {
                        if (SingletonMono<ViewManager>.instance.currentView is InitView && SingletonMono<ViewManager>.instance.isloadedView)
                        {
                            if (DialogManager.CurrentDialog() == null || (DialogManager.CurrentDialog() != null && !(DialogManager.CurrentDialog() is QuitDialog && DialogManager.CurrentDialog().gameObject.activeInHierarchy)))
                            {
                                DialogManager.Show(DialogIndex.QuitDialog);
                            }
                        }
                        else if (SingletonMono<ViewManager>.instance.currentView is MapView || SingletonMono<ViewManager>.instance.currentView is EquipView || SingletonMono<ViewManager>.instance.currentView is SettingView)
                        {
                            if (SingletonMono<ViewManager>.instance.isloadedView) ViewManager.SwitchView(ViewIndex.InitView);
                        }
                    }
                }

                if (SceneManager.GetActiveScene().name == "Ingame_001" || SceneManager.GetActiveScene().name == "Ingame_002" || SceneManager.GetActiveScene().name == "Ingame_003" || SceneManager.GetActiveScene().name == "Ingame_004")
                {
                    // Escape while the pause dialog is showing leaves the mission. Time scale is
                    // restored before the mission or daily mission is restarted, then the dialog
                    // is hidden and scene 1 is loaded, switching to MapView when done.
                    if (DialogManager.CurrentDialog() != null && DialogManager.CurrentDialog() is PausingDialog && DialogManager.CurrentDialog().gameObject.activeInHierarchy && !DialogManager.CurrentDialog().IsHiding)
                    {
                        Time.timeScale = 1;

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
                    else if (DialogManager.CurrentDialog() == null || (DialogManager.CurrentDialog() != null && !(DialogManager.CurrentDialog() is PausingDialog && DialogManager.CurrentDialog().gameObject.activeInHierarchy)))
                    {
                        DialogManager.Show(DialogIndex.PausingDialog);
                    }
                }
            }
        }

        // Closes the quit window one second after it opened, measured in scaled delta time.
        if (isCounting)
        {
            timeCount += Time.deltaTime;
            if (timeCount > 1) isCounting = false;
        }
    }

    public void LoadScenceIngameByTempID(int tempID)
    {
        // Template IDs map to in-game scenes by range: below 22 to scene 2, 22–41 to 6, 42–61 to 7
        // and 62–87 to 8. For example, 45 loads scene 7, and 88 or above loads nothing. Each load
        // ends by switching to EmptyView.
        if (tempID < 22)
        {
            SingletonMono<LoadScenceManager>.instance.LoadScence(2, () =>
            {
                ViewManager.SwitchView(ViewIndex.EmptyView);
            });
        }
        if (tempID > 21 && tempID < 42)
        {
            SingletonMono<LoadScenceManager>.instance.LoadScence(6, () =>
            {
                ViewManager.SwitchView(ViewIndex.EmptyView);
            });
        }
        if (tempID > 41 && tempID < 62)
        {
            SingletonMono<LoadScenceManager>.instance.LoadScence(7, () =>
            {
                ViewManager.SwitchView(ViewIndex.EmptyView);
            });
        }
        if (tempID > 61 && tempID < 88)
        {
            SingletonMono<LoadScenceManager>.instance.LoadScence(8, () =>
            {
                ViewManager.SwitchView(ViewIndex.EmptyView);
            });
        }
    }
}
