/*
 * Runs a tap-to-shoot tutorial step. Init shows a hint that fades out over three seconds, and only
 * then initializes mission data and subscribes to enemy and mission events, so enemies start
 * appearing after the hint. Update tracks the first spawned enemy with a bobbing arrow above it.
 * When that enemy dies, the arrow and hint fade out and this object is deactivated. The mission
 * end reports the mini-step as done to TutorialManager.
 */
using DG.Tweening;
using UnityEngine;

public class TapToShootEnemyTutorialControl : MonoBehaviour
{
    public RectTransform arrowRect;

    private EnemyControl firstEnemy;
    private Transform enemyTrans;
    private Camera cam;

    private DataTutorial data;
    private TutorialUIControl tutorialUI;

    private Tweener tw;

    public void Init(DataTutorial _data)
    {
        data = _data;

        tutorialUI = SingletonMono<TutorialManager>.instance.tutorialUI;

        tutorialUI.detailsText.gameObject.SetActive(true);
        tutorialUI.detailsText.text = data.detailDescription.Replace("(newline)", "\n");
        tutorialUI.detailsText.rectTransform.anchoredPosition = new Vector2(0, 200);

        tutorialUI.detailsText.DOFade(0, 3).SetEase(Ease.InQuart).OnComplete(() =>
        {
            tutorialUI.detailsText.gameObject.SetActive(false);

            SingletonMono<DataMissionManager>.instance.Init();

            SingletonMono<DataMissionManager>.instance.EnemyAdd += GetTheFirstEnemy;
            SingletonMono<DataMissionManager>.instance.EnemyDie += KillTheFirstEnemy;

            SingletonMono<ControlMissionManager>.instance.EndMissionEvent += EndMission;
        });

        cam = Camera.main;

        tw = arrowRect.DOLocalMoveY(0, 0.5f).SetLoops(-1, LoopType.Yoyo);
    }

    void Update()
    {
         if (firstEnemy != null)
         {
            // Death is detected by polling isDie here; the EnemyDie handler only unsubscribes.
            if (firstEnemy.isDie)
            {
                firstEnemy = null;

                if (tw != null) tw.Kill();
                EndTapToShootEnemyTutorial();
                return;
            }

            arrowRect.gameObject.SetActive(true);
            Vector3 screenPos = cam.WorldToScreenPoint(enemyTrans.position);
            // The arrow sits above the enemy's screen point by 200 plus a 0–75 bounce from
            // |sin(2t)|, both scaled by width/1334. On a 1334-wide screen it moves between 200 and
            // 275 pixels above.
            arrowRect.position = new Vector3(screenPos.x, (screenPos.y) + 200 * Screen.width / 1334f + 75 * Mathf.Abs(Mathf.Sin(2 * Time.time) * Screen.width / 1334f), screenPos.z); ;
        }
    }

    private void EndTapToShootEnemyTutorial()
    {
        arrowRect.GetComponent<UnityEngine.UI.Image>().DOFade(0, 0.3f).OnComplete(() =>
        {
            gameObject.SetActive(false);
        });

        tutorialUI.detailsText.DOFade(0, 0.3f).OnComplete(() =>
        {
            tutorialUI.detailsText.color = Color.white;
            tutorialUI.detailsText.gameObject.SetActive(false);
        });
    }

    private void GetTheFirstEnemy(EnemyControl enemy)
    {
        firstEnemy = enemy;
        enemyTrans = firstEnemy.transform;

        // Unsubscribing after the first spawn keeps later enemies from replacing the tracked one.
        SingletonMono<DataMissionManager>.instance.EnemyAdd -= GetTheFirstEnemy;
    }

    private void KillTheFirstEnemy(EnemyControl enemy, SubEnemyAction actionSub)
    {
        SingletonMono<DataMissionManager>.instance.EnemyDie -= KillTheFirstEnemy;
    }

    private void EndMission()
    {
        SingletonMono<TutorialManager>.instance.DoneMiniStep(true);

        SingletonMono<ControlMissionManager>.instance.EndMissionEvent -= EndMission;
    }
}
