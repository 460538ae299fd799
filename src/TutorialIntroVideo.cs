/*
 * Plays the intro video one second after start and starts the tutorial once, when the video ends
 * or is skipped. Starting the tutorial spawns TutorialManager from Resources, initialises it and
 * loads the Ingame_Tutorial scene. After the load it sets up the shop, checks achievements and
 * switches to the empty view.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Video;
public class TutorialIntroVideo : MonoBehaviour
{
    private VideoPlayer videoPlayer;
    private InventoryLeft left;
    private bool isStartTutorial;

    // Use this for initialization
    IEnumerator Start()
    {
        isStartTutorial = false;
        left = SingletonMono<StartGameManager>.instance.left;

        videoPlayer = GetComponent<VideoPlayer>();

        yield return new WaitForSeconds(1);
        videoPlayer.Play();
        videoPlayer.loopPointReached += EndVideo;
    }

    public void SkipIntro()
    {
        videoPlayer.Stop();
        TutorialRun();
    }

    void EndVideo(VideoPlayer vp)
    {
        TutorialRun();
    }

    private void TutorialRun()
    {
        // This flag stops the tutorial from starting twice if the video reaches its loop point and
        // skip is also pressed.
        if (isStartTutorial)
            return;
        isStartTutorial = true;
        Instantiate(Resources.Load("Tutorial/TutorialManager", typeof(GameObject)));
        // Init must run before the scene load so that TutorialManager is already subscribed to
        // sceneLoaded when the tutorial scene arrives.
        SingletonMono<TutorialManager>.instance.Init();
        SingletonMono<LoadScenceManager>.instance.LoadScence("Ingame_Tutorial", () => {
            left.SetupShop();
            SingletonMono<AchievementManager>.instance.CheckAchievementLeft();
            ViewManager.SwitchView(ViewIndex.EmptyView);
        });
    }
}
