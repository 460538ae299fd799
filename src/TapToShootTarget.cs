/*
 * Runs the tutorial step where the player shoots targets. One second after Init it shows the skip
 * button, the hint text and a bouncing arrow over each obstacle of the ShootingObstacleController
 * found at the step's path. Each arrow fades and is destroyed when the controller reports its
 * obstacle destroyed. Once no arrows remain, the object disables itself. EndShootTargetTutorial
 * fades the hint and tells TutorialManager the mini-step is done.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public delegate void ObstacleHandler();

public class TapToShootTarget : MonoBehaviour
{
    public event ObstacleHandler ShowObstacleEvent;

    private ShootingObstacleController shootingObstacleControl;
    public List<RectTransform> listArrowRect;

    private DataTutorial data;
    private TutorialUIControl tutorialUI;

    private Tweener twr;
    private List<Tweener> listTween = new List<Tweener>();

    public void Init(DataTutorial _data)
    {
        data = _data;
        tutorialUI = SingletonMono<TutorialManager>.instance.tutorialUI;
        // ShowObstacle runs one second later through Invoke and reads data, so data must be set
        // before this call.
        Invoke("ShowObstacle", 1);
    }

    private void ShowObstacle()
    {
        SingletonMono<TutorialManager>.instance.skipButtonGO.SetActive(true);

        if (ShowObstacleEvent != null)
        {
            ShowObstacleEvent();
        }

        tutorialUI.detailsText.gameObject.SetActive(true);
        // The config marks line breaks with the literal token (newline).
        tutorialUI.detailsText.text = data.detailDescription.Replace("(newline)", "\n");
        tutorialUI.detailsText.rectTransform.anchoredPosition = new Vector2(0, 200);

        foreach (RectTransform arrowRect in listArrowRect)
        {
            arrowRect.gameObject.SetActive(true);
        }

        // Obstacle i gets arrow i, so listArrowRect needs at least as many entries as the
        // controller's listObstacle.
        GameObject shootingRoot = GameObject.Find(data.pathObject);
        shootingObstacleControl = shootingRoot.GetComponent<ShootingObstacleController>();

        SetArrowPosition();

        shootingObstacleControl.DestroyObstacle += DisableArrow;
    }

    private void SetArrowPosition()
    {
        for (int i = 0; i < shootingObstacleControl.listObstacle.Count; i++)
        {
            Vector3 target = Camera.main.WorldToScreenPoint(shootingObstacleControl.listObstacle[i].transform.position);
            Vector3 arrowPos = listArrowRect[i].position;
            // Offsets scale with screen width against 1334. On a 1334-wide screen the arrow sits
            // 200 above the target and bobs down to 120 above, looping back and forth forever.
            listArrowRect[i].position = new Vector3(target.x, target.y + 200f * Screen.width / 1334f, arrowPos.z);

            Tweener twr = listArrowRect[i].DOMoveY(target.y + 120f * Screen.width / 1334f, 0.5f).SetLoops(-1, LoopType.Yoyo);
            listTween.Add(twr);
        }
    }

    private void DisableArrow(int index)
    {
        // The arrow fades over 0.3 seconds and is then destroyed and removed from the list. When
        // the list is empty, the whole object is switched off.
        listArrowRect[index].GetComponent<Image>().DOFade(0, 0.3f).OnComplete(() =>
        {
            Destroy(listArrowRect[index].gameObject);
            listArrowRect.Remove(listArrowRect[index]);
            if (listArrowRect.Count <= 0)
            {
                gameObject.SetActive(false);
            }
        });
    }

    public void EndShootTargetTutorial()
    {
        // The colour is reset to white after the fade so the shared hint text shows at full
        // opacity in later steps. DoneMiniStep(true) then advances the tutorial.
        tutorialUI.detailsText.DOFade(0, 0.3f).OnComplete(() =>
        {
            tutorialUI.detailsText.color = Color.white;
            tutorialUI.detailsText.gameObject.SetActive(false);
            SingletonMono<TutorialManager>.instance.DoneMiniStep(true);
        });
    }
}
