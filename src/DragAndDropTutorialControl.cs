/*
 * Runs a drag-and-drop tutorial step during a mission. Init subscribes to enemy spawn, enemy death
 * and mission end events. Once three enemies have spawned, it finds the object at data.pathObject,
 * shows a hint text and loops a pointing finger from that object toward a fixed screen point. The
 * step closes when the player drags the item or when every counted enemy has died, which fades out
 * the hint and deactivates this object. The mission end then reports the mini-step as done to
 * TutorialManager.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class DragAndDropTutorialControl : MonoBehaviour
{
    public RectTransform foreFingerRect;

    private DataTutorial data;
    private GameObject bombRectGO;
    private Vector3 bombButtonPos;
    private Tweener tweener;
    private TutorialUIControl tutorialUI;
    private ItemDragIngame itemDrag;

    /// <summary>
    /// Holds enemies spawned before the hint appears; after the third one nothing more is added, so
    /// only those three, minus deaths, are tracked.
    /// </summary>
    private List<EnemyControl> listEnemy = new List<EnemyControl>();

    public void Init(DataTutorial _data)
    {
        data = _data;

        tutorialUI = SingletonMono<TutorialManager>.instance.tutorialUI;

        SingletonMono<DataMissionManager>.instance.EnemyAdd += GetTheFirstEnemy;
        SingletonMono<DataMissionManager>.instance.EnemyDie += SubtracEnemy;

        SingletonMono<ControlMissionManager>.instance.EndMissionEvent += EndMission;
    }

    private void GetTheFirstEnemy(EnemyControl enemy)
    {
        listEnemy.Add(enemy);

        if (listEnemy.Count >= 3)
        {
            bombRectGO = GameObject.Find(data.pathObject);
            itemDrag = bombRectGO.GetComponent<ItemDragIngame>();
            itemDrag.DragItemEvent += EndDragTut;
            bombButtonPos = bombRectGO.GetComponent<RectTransform>().position;

            tutorialUI.detailsText.gameObject.SetActive(true);
            tutorialUI.detailsText.text = data.detailDescription.Replace("(newline)", "\n");
            tutorialUI.detailsText.rectTransform.anchoredPosition = new Vector2(0, 200);

            foreFingerRect.gameObject.SetActive(true);
            foreFingerRect.position = bombButtonPos;

            // X is scaled by screen width against 1334: a 1334-wide screen gives 300 and a
            // 2668-wide one gives 600, while Y stays -200 in local units.
            Vector3 endPos = new Vector3(300 * Screen.width/1334f, -200, 0);

            tweener = foreFingerRect.DOLocalMove(endPos, 1.5f).SetLoops(-1, LoopType.Restart);

            SingletonMono<DataMissionManager>.instance.EnemyAdd -= GetTheFirstEnemy;
        }
    }

    private void SubtracEnemy(EnemyControl enemy, SubEnemyAction actionSub)
    {
        listEnemy.Remove(enemy);

        // The itemDrag check keeps deaths before the hint appears from ending the step, since
        // EndDragTut needs itemDrag to unsubscribe.
        if(listEnemy.Count <= 0 && itemDrag != null)
        {
            EndDragTut();
            SingletonMono<DataMissionManager>.instance.EnemyDie -= SubtracEnemy;
        }
    }

    private void EndDragTut()
    {
        itemDrag.DragItemEvent -= EndDragTut;
        if (tweener != null) tweener.Kill();

        tutorialUI.detailsText.DOFade(0, 0.3f).OnComplete(() =>
        {
            tutorialUI.detailsText.color = Color.white;
            tutorialUI.detailsText.gameObject.SetActive(false);
        });

        foreFingerRect.GetComponent<UnityEngine.UI.Image>().DOFade(0, 0.3f).OnComplete(() =>
        {
            gameObject.SetActive(false);
        }); ;
    }

    private void EndMission()
    {
        SingletonMono<TutorialManager>.instance.DoneMiniStep(true);

        SingletonMono<ControlMissionManager>.instance.EndMissionEvent -= EndMission;
    }
}
