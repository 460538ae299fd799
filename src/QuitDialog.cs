/*
 * Quit confirmation popup that scales in and out, and quits the application when confirmed.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class QuitDialog : BaseDialog
{
    public RectTransform main;
    public GameObject deActiveBtn;

    public override void WalkIn()
    {
        main.localScale = new Vector3(0.1f, 0.1f, 1);
        main.DOScale(1f, 0.3f)
            .OnComplete(() =>
            {
                IsHiding = false;
            });
        base.WalkIn();
    }

    public override void HideDialog()
    {
        IsHiding = true;
        // deActiveBtn stays off during the 0.3-second shrink and is turned back on only after the
        // dialog is hidden.
        deActiveBtn.SetActive(false);
        main.DOScale(0f, 0.3f).OnComplete(() =>
        {
            DialogManager.Hide();
            deActiveBtn.SetActive(true);
        });
    }

    public void QuitApp()
    {
        Application.Quit();
    }
}
