/*
 * Drives the tutorial as a sequence of steps, each holding a list of mini-steps, read from a
 * ConfigTutorial asset in Resources. Init keeps the object alive across scene loads and listens
 * for them, and each load of build index 4 begins the next step. Each mini-step is dispatched on
 * its key. Shooting and bomb keys hand off to dedicated controllers, while button keys cut a hole
 * in a mask over the UI object at the step's path and wait for a click. DoneMiniStep then starts
 * the next mini-step or the next step, and passing the last step saves the tutorial's end and
 * destroys the manager.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using UnityEngine.Analytics;

public class TutorialManager : SingletonMono<TutorialManager>
{
    [Space]
    private ConfigTutorial configTutorial;
    private ConfigTutorialRecord configTutorialRecord;

    public TutorialUIControl tutorialUI;
    public TapToShootTarget tapToShootTargetTutorial;
    public TapToShootEnemyTutorialControl tapToShootEnemyTutorial;
    public DragAndDropTutorialControl dragAndDropControl;
    public GameObject skipButtonGO;
    
    /// <summary>
    /// Both indexes start at -1 so the first increment selects index 0.
    /// </summary>
    private int currentStep = -1;
    private int indexMiniStep = -1;

    private DataTutorial dataTutorial;
    private Button button;
    private UnityEngine.Events.UnityAction buttonAction;
    private GameObject stepButtonGO;
    private GameObject scrollRectGO;

    public void Init() {
        DontDestroyOnLoad(gameObject);
        skipButtonGO.SetActive(false);
        configTutorial = Resources.Load("Tutorial/ConfigTutorial", typeof(ScriptableObject)) as ConfigTutorial;

        SceneManager.sceneLoaded += OnScenceLoaded;
    }

    private void OnDestroy() {
        SceneManager.sceneLoaded -= OnScenceLoaded;
    }

    private void OnScenceLoaded(Scene scence, LoadSceneMode mode) {
        // Only the scene at build index 4 starts a new step; all other scene loads are ignored.
        if (scence.buildIndex == 4) {
            CreateNewStep();
        }
    }

    private void CreateNewStep() {
        // With 3 steps, a call made while currentStep is 2 ends the tutorial instead of advancing.
        if (currentStep >= configTutorial.lsSteps.Count - 1) {
            //Done tutorial;
            Analytics.CustomEvent("DoneTutorial", new Dictionary<string, object>()
            {
                { "DoneTutorial", "Done Tutorial" }
            });

            SingletonMono<DataController>.instance.PlayerDataInstance.progress.isEndTutorial = true;
            SingletonMono<DataController>.instance.SaveEndTutorial();
            Destroy(this.gameObject);
        }
        else {
            // The done event reports the step being left, which is -1 on the very first call.
            Analytics.CustomEvent("DoneStepIDTutorial", new Dictionary<string, object>() {
                { "DoneTutorialStepID", currentStep.ToString() }
            });
            currentStep++;
            Analytics.CustomEvent("StartStepIDTutorial", new Dictionary<string, object>() {
                { "StartTutorialStepID", currentStep.ToString() }
            });

            configTutorialRecord = configTutorial.lsSteps[currentStep];
            indexMiniStep = -1;
            // The coroutine is started by name so that DoneMiniStep can stop it with
            // StopCoroutine(string).
            StartCoroutine("StartNewMiniStep");
        }
    }

    public void EndTutorial() {
        SingletonMono<DataController>.instance.PlayerDataInstance.progress.isEndTutorial = true;
        SingletonMono<DataController>.instance.SaveProgress();
        Destroy(this.gameObject);
        // Before the last step, the BufferData scene is loaded first and the init view is shown in
        // its callback. At the last step the view switches straight away. Destroy is deferred to
        // the end of the frame, so these lines still run.
        if (currentStep < configTutorial.lsSteps.Count - 1) {
            SingletonMono<LoadScenceManager>.instance.LoadScence("BufferData", () => {
                ViewManager.SwitchView(ViewIndex.InitView);
            });
        }
        else {
            ViewManager.SwitchView(ViewIndex.InitView);
        }
    }

    public void SkipTutorialAnalytic() {
        Analytics.CustomEvent("SkipTutorial", new Dictionary<string, object>() {
            { "SkipTutorial", "Skip Tutorial" }
            });
    }

    IEnumerator StartNewMiniStep() {

        indexMiniStep++;
        // This throws if indexMiniStep runs past Datas, which is why DoneMiniStep checks the count
        // before restarting the coroutine.
        dataTutorial = configTutorialRecord.Datas[indexMiniStep];

        yield return new WaitForEndOfFrame();

        if (dataTutorial.key == "SHOT_TARGET") {
            //Set mission tutorial at TapToShootTarget step
            SingletonMono<GameManager>.instance.idMission = 1;
            SingletonMono<DataController>.instance.PlayerDataInstance.progress.current_missionID = 2;
            SingletonMono<DataController>.instance.PlayerDataInstance.progress.temp_missionID = 3;
            SingletonMono<IngameUi>.instance.Init();
            PlayerControl.instance.InitPlayer();

            float timeCount = 0;
            // A float tween from 0 to 1 over 0.2 seconds acts only as a delay before the
            // shoot-target controller starts.
            DOTween.To(() => timeCount, x => timeCount = x, 1, 0.2f).OnComplete(() => {
                tapToShootTargetTutorial.Init(dataTutorial);
            });
        }
        else if (dataTutorial.key == "SHOT_ENEMY") {
            tapToShootEnemyTutorial.Init(dataTutorial);
        }
        else if (dataTutorial.key == "THROWBOMB") {
            //Set mission tutorial at DragAndDropTutorial step
            SingletonMono<GameManager>.instance.idMission = 2;
            SingletonMono<DataController>.instance.PlayerDataInstance.progress.current_missionID = 3;
            SingletonMono<DataController>.instance.PlayerDataInstance.progress.temp_missionID = 4;
            SingletonMono<DataMissionManager>.instance.Init();
            dragAndDropControl.Init(dataTutorial);
        }
        else if (dataTutorial.key == "BUTTON") {
            // BUTTON and ONSHOP look up their object straight away and open the hole after 5.5
            // seconds. A BUTTON click does not advance the tutorial, which then waits for a later
            // DoneMiniStep call.
            ActiveMaskHole(5.5f, new Vector3(2, 2, 1), new System.Action(() => {
                OnClickButton(false);
            }));
        }
        else if (dataTutorial.key == "ONSHOP") {
            ActiveMaskHole(5.5f, new Vector3(2, 2, 1), new System.Action(() => {
                OnClickButton();
            }));
        }
        else if (dataTutorial.key == "UPGRADESHOTGUN") {
            // The remaining button keys poll for their object every 0.5 seconds. The extra action
            // turns off scrolling in the view at the fixed hierarchy path, and OnClickButton turns
            // it back on.
            StartCoroutine(ActiveMaskHoleDelay(new Vector3(2, 2, 1), new System.Action(() => {
                OnClickButton();
            }), new System.Action(() => {
                scrollRectGO = GameObject.Find("UIRoot/ViewManager/EquipView(Clone)001/Content/Background/Center/ShopMenu/tab/tab_weapon/MainContent");
                scrollRectGO.GetComponent<ScrollRect>().enabled = false;
            })));
        }
        else if (dataTutorial.key == "BACKTOHOMEVIEW") {
            StartCoroutine(ActiveMaskHoleDelay(new Vector3(2, 2, 1), new System.Action(() => {
                OnClickButton();
            })));
        }
        else if (dataTutorial.key == "CLICKACHIEVEMENT") {
            // The achievement button's hole shrinks only to 3 times size, a wider circle than the
            // other keys use.
            StartCoroutine(ActiveMaskHoleDelay(new Vector3(3, 3, 3), new System.Action(() => {
                OnClickButton();
            })));
        }
        else if (dataTutorial.key == "GETACHIEVEMENT") {
            StartCoroutine(ActiveMaskHoleDelay(new Vector3(2, 2, 1), new System.Action(() => {
                // Claiming also closes the achievement dialog, and the search for the button
                // starts only after 0.5 seconds.
                OnClickButton();
                DialogManager.Hide();
            }), new System.Action(() => {
                scrollRectGO = GameObject.Find("UIRoot/DialogManager/AchievementDialog(Clone)001/Content/Main/RollArea");
                scrollRectGO.GetComponent<ScrollRect>().enabled = false;
            }), 0.5f));
        }
    }

    /// <summary>
    /// Runs the extra action first, hooks the callback to the button's click, and raises the
    /// blocking mask until the hole animation finishes. The object at the step's path must already
    /// exist when this is called.
    /// </summary>
    private void ActiveMaskHole(float timeDelay, Vector3 scaleMulti, System.Action callback, System.Action extraActionCallback = null) {
        if(extraActionCallback != null) {
            extraActionCallback();
        }
        GameObject uiGO = GameObject.Find(dataTutorial.pathObject);
        button = uiGO.GetComponent<Button>();
        buttonAction = () => {
            callback();
        };
        // The wrapped listener is kept in buttonAction so that OnClickButton can remove exactly
        // this listener.
        button.onClick.AddListener(buttonAction);
        tutorialUI.blockMaskGO.SetActive(true);
        StartCoroutine(ActiveMaskHoleAnim(scaleMulti, uiGO.GetComponent<RectTransform>().position, timeDelay));
    }

    IEnumerator ActiveMaskHoleDelay(Vector3 scaleMulti, System.Action callback, System.Action extraActionCallback = null, float waitTimeBeforeFind = 0) {
        yield return new WaitForSeconds(waitTimeBeforeFind);
        // Checks every 0.5 seconds until the object appears. The found object stays in
        // stepButtonGO until OnClickButton clears it.
        while (stepButtonGO == null) {
            stepButtonGO = GameObject.Find(dataTutorial.pathObject);
            if (stepButtonGO != null) {
                if (extraActionCallback != null) {
                    extraActionCallback();
                }
                button = stepButtonGO.GetComponent<Button>();
                buttonAction = () => {
                    callback();
                };
                button.onClick.AddListener(buttonAction);
                tutorialUI.blockMaskGO.SetActive(true);
                // No extra delay is passed here because the polling has already waited.
                StartCoroutine(ActiveMaskHoleAnim(scaleMulti, stepButtonGO.GetComponent<RectTransform>().position, 0));
            }
            yield return new WaitForSeconds(0.5f);
        }
        yield return new WaitForSeconds(0);
    }

    IEnumerator ActiveMaskHoleAnim(Vector3 scaleMulti, Vector3 position, float timeDelay = 0) {
        yield return new WaitForSeconds(timeDelay);
        tutorialUI.maskCircleHole.gameObject.SetActive(true);
        tutorialUI.maskCircleHoleAnimGO.SetActive(false);
        tutorialUI.maskCircleHole.position = position;
        // The hole starts at 100 times size and shrinks to scaleMulti over 0.5 seconds. Only after
        // that is the blocking mask lowered and the hint shown below the centre.
        tutorialUI.maskCircleHole.localScale = Vector3.one * 100;
        tutorialUI.maskCircleHole.DOScale(scaleMulti, 0.5f).OnComplete(() => {
            tutorialUI.blockMaskGO.SetActive(false);
            tutorialUI.maskCircleHoleAnimGO.SetActive(true);

            tutorialUI.detailsText.gameObject.SetActive(true);
            tutorialUI.detailsText.text = dataTutorial.detailDescription.Replace("(newline)", "\n");
            tutorialUI.detailsText.rectTransform.anchoredPosition = new Vector2(0, -300f);
        });
    }

    private void OnClickButton(bool canNexStep = true) {
        if (scrollRectGO != null) {
            scrollRectGO.GetComponent<ScrollRect>().enabled = true;
            scrollRectGO = null;
        }
        // If the hole object has been destroyed, nothing else is cleaned up and the mini-step does
        // not end.
        if (tutorialUI.maskCircleHole == null)
            return;
        tutorialUI.maskCircleHole.gameObject.SetActive(false);
        tutorialUI.maskCircleHoleAnimGO.SetActive(false);
        tutorialUI.detailsText.gameObject.SetActive(false);

        stepButtonGO = null;
        if (buttonAction != null) {
            button.onClick.RemoveListener(buttonAction);
            buttonAction = null;
        }

        DoneMiniStep(canNexStep);
    }

    public void DoneMiniStep(bool canNextStep) {
        // Any pending StartNewMiniStep is stopped by name before deciding what runs next.
        StopCoroutine("StartNewMiniStep");

        // With false, nothing further starts. With true, the last mini-step moves on to a new step
        // and any other starts the next mini-step; for example, with 3 mini-steps, index 2 calls
        // CreateNewStep.
        if (canNextStep) {
            if (indexMiniStep >= configTutorialRecord.Datas.Count - 1) {
                CreateNewStep();
            }
            else {
                StartCoroutine("StartNewMiniStep");
            }
        }
    }
}
