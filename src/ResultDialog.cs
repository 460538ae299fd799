using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The end of a mission: victory (the gold earned is added, the next mission unlocked, the daily mission's next
/// time set) or defeat; its buttons go to the map, the shop, replay or the next mission.
/// </summary>
public class ResultDialog : BaseDialog
{
    public RectTransform main;
    public Text titleText;
    public Text goldText;
    public GameObject replayBtnGO;
    public GameObject nextBtnGO;

    public override void Setup(DialogParams dialogParams)
    {
        ResultDialogParam param = (ResultDialogParam)dialogParams;
        titleText.text = param.isVictory ? "VICTORY" : "DEFEAT";
        goldText.text = (param.isVictory ? param.goldScore : 0).ToString("N0");
        bool isDaily = SingletonMono<GameManager>.instance.isDailyMission;
        replayBtnGO.SetActive(!isDaily);
        nextBtnGO.SetActive(!isDaily && param.isVictory);

        if (param.isVictory)
        {
            DataController data = SingletonMono<DataController>.instance;
            data.AddGold(param.goldScore, () => SingletonMono<StartGameManager>.instance.left.UpdateGoldText());
            if (isDaily)
            {
                data.PlayerDataInstance.info.timeActive = DateTime.UtcNow.AddDays(1).ToString();
                data.SaveTimeActive();
            }
            else if (data.PlayerDataInstance.progress.temp_missionID > data.PlayerDataInstance.progress.current_missionID)
            {
                data.UpdateProgessMission(data.PlayerDataInstance.progress.temp_missionID);
            }
        }
        base.Setup(dialogParams);
    }

    public override void WalkIn()
    {
        main.localScale = new Vector3(0.1f, 0.1f, 1f);
        main.DOScale(1f, 0.3f).SetUpdate(true).OnComplete(() =>
        {
            IsHiding = false;
        });
        base.WalkIn();
    }

    public void OnMap()
    {
        Click(1);
    }

    public void OnShop()
    {
        Click(2);
    }

    public void OnReplay()
    {
        Click(3);
    }

    public void OnNext()
    {
        Click(4);
    }

    private void Click(int caseCondition)
    {
        SingletonMono<SoundAudioManager>.instance.EffectSFXPlaySingle(SingletonMono<SoundAudioManager>.instance.listEffectAudio[0]);
        bool isTutorialNext = caseCondition == 4 && !SingletonMono<DataController>.instance.PlayerDataInstance.progress.isEndTutorial;
        if (caseCondition >= 3 && !isTutorialNext && SingletonMono<StartGameManager>.instance.left.Energy < 1f)
        {
            // Replay and Next start a mission, which takes 1 energy: without it, the refill (as on the map and in the pause dialog).
            DialogManager.Show(DialogIndex.RefillDialog, new BuyGoldDialogParam((caseCondition == 3 ? replayBtnGO : nextBtnGO).transform.position, null));
            return;
        }
        DialogManager.Hide();
        if (isTutorialNext)
        {
            // In the tutorial, the next mission is its next step, in its own scene (TutorialManager: BUTTON, THROWBOMB).
            SingletonMono<LoadScenceManager>.instance.LoadScence("Ingame_Tutorial", () => ViewManager.SwitchView(ViewIndex.EmptyView));
        }
        else if (!SingletonMono<GameManager>.instance.isDailyMission)
        {
            SingletonMono<ControlMissionManager>.instance.ActionClickEnter(caseCondition);
        }
        else
        {
            SingletonMono<LoadScenceManager>.instance.LoadScence(1, () =>
            {
                if (caseCondition == 2) ViewManager.SwitchView(ViewIndex.EquipView, new EquipViewParams());
                else ViewManager.SwitchView(ViewIndex.MapView);
            });
        }
    }
}
