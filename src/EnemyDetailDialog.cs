/*
 * Shows an enemy detail popup with the same grow-from-click animation as the item details, but
 * freezes game time while it is open and restores it on close.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class EnemyDetailDialog : BaseDialog
{
    public Text nameText;
    public Text descritption;
    public Image itemImage;
    public RectTransform main;
    public GameObject deActiveBtn;
    Vector3 positionClicked;
	
    public override void Setup(DialogParams dialogParams)
    {
        DetailsDialogParam param = (DetailsDialogParam)dialogParams;
        nameText.text = param.detailsName;
        descritption.text = param.description;
        itemImage.sprite = param.sprite;
        positionClicked = param.positionClicked;
        // Because time is frozen here, the WalkIn tweens use SetUpdate(true) so they run on
        // unscaled time.
        Time.timeScale = 0f;
        base.Setup(dialogParams);
    }

    public override void WalkIn()
    {
        deActiveBtn.SetActive(true);
        main.position = positionClicked;
        main.DOLocalMoveX(0f, 0.3f).SetUpdate(true);
        main.DOLocalMoveY(0f, 0.3f).SetUpdate(true);
        main.localScale = new Vector3(0f, 0.1f, 1);
        main.DOScale(1f, 0.3f).SetUpdate(true)
            .OnComplete(() =>
            {
                // Resumes every DOTween tween once the popup has opened.
                DOTween.PlayAll();
            });
        base.WalkIn();
    }

    public override void HideDialog()
    {
        base.HideDialog();
        deActiveBtn.SetActive(false);
        // Time is restored before the closing tweens start, so these tweens run on normal scaled
        // time without SetUpdate.
        Time.timeScale = 1F;
        DOTween.PlayAll();
        main.DOMoveX(positionClicked.x, 0.3f);
        main.DOMoveY(positionClicked.y, 0.3f);
        main.DOScale(0f, 0.3f);
        float temp = 0f;
        DOTween.To(() => temp, x => temp = x, 10f, 0.3f)
            .OnComplete(() =>
            {
                DialogManager.Hide();
            });
    }
}
