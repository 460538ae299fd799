/*
 * Shows the achievement list as a dialog that grows out of the screen point the player tapped and
 * shrinks back into it on close. Setup reads that point from the parameters and builds one row per
 * configured achievement, but only when the holder has no children yet. It then refreshes every
 * row from the config. WalkIn animates the dialog in. When the scale tween finishes, it scrolls to
 * the first row whose claim button is showing and clears IsHiding. HideDialog reverses the motion
 * and closes through DialogManager after 0.3 seconds.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class AchievementDialog : BaseDialog {
    public RectTransform itemsHold;
    public GameObject achievementItem;
    public RectTransform main;
    public GameObject deActiveBtn;

    private int idAchievement;
    private List<GameObject> listGO = new List<GameObject>();
    private Vector3 positionClicked;

    public override void Setup(DialogParams dialogParams) {
        // The caller must pass a BuyGoldDialogParam, because its positionClicked anchors both the
        // opening and the closing animation.
        BuyGoldDialogParam buyGoldDialogParam = (BuyGoldDialogParam)dialogParams;
        positionClicked = buyGoldDialogParam.positionClicked;
        // Rows are created once and then reused, so on later openings only SetupAchievement runs
        // against the rows already in listGO.
        if (itemsHold.transform.childCount <= 0) {
            CreateAchievementItems();
        }
        SetupAchievement();
        base.Setup(dialogParams);
    }

    private void CreateAchievementItems() {
        // Each row is taken as 120 units tall, so 30 records give a content height of 3600.
        itemsHold.sizeDelta = new Vector2(itemsHold.sizeDelta.x, 120 * ConfigManager.configAchievement.records.Count);
        for(int i = 0; i < ConfigManager.configAchievement.records.Count; i++) {
            GameObject itemGO = GameObject.Instantiate(achievementItem);
            itemGO.name = itemGO.name + i;
            // Passing false to SetParent keeps the prefab's local layout under the holder instead
            // of its world position.
            itemGO.transform.SetParent(itemsHold.transform, false);
            listGO.Add(itemGO);
        }
    }

    private void SetupAchievement() {
        for(int i = 0; i < ConfigManager.configAchievement.records.Count; i++) {
            // Row i is paired with record i, so listGO needs at least as many entries as there are
            // records.
            AchievementItem achievementItem = listGO[i].GetComponent<AchievementItem>();
            achievementItem.Setup(ConfigManager.configAchievement.records[i]);
        }
    }

    public override void WalkIn() {
        deActiveBtn.SetActive(true);

        // The dialog starts at the tapped point at a tenth of full size, then moves to the local
        // centre and scales up, all over 0.3 seconds.
        main.position = positionClicked;
        main.DOLocalMoveX(0, 0.3f);
        main.DOLocalMoveY(0, 0.3f);
        main.localScale = new Vector3(0.1f, 0.1f, 1);
        main.DOScale(1f, 0.3f).OnComplete(() =>
        {
            for (int i = 0; i < listGO.Count; i++) {
                if (listGO[i].transform.Find("GetCoinBtn").gameObject.activeInHierarchy == true) {
                    // The scroll offset is the row index times 120 plus 260, capped at 3700 once
                    // i*120 passes 3440. For example, row 5 gives 860, row 28 gives 3620 and row
                    // 29 gives 3700.
                    if ((i * 120) > 3440) {
                        itemsHold.localPosition = new Vector3(itemsHold.localPosition.x, 3700,
                        itemsHold.localPosition.z);
                    } 
                    else  {
                        itemsHold.localPosition = new Vector3(itemsHold.localPosition.x, (i * 120 + 260),
                        itemsHold.localPosition.z);
                    }
                    break;
                }
            }
            // IsHiding was set to true in Setup and stays true until the open animation ends.
            IsHiding = false;
        });
        base.WalkIn();
    }
    
    public override void HideDialog() {
        base.HideDialog();

        deActiveBtn.SetActive(false);

        main.DOMoveX(positionClicked.x, 0.3f);
        main.DOMoveY(positionClicked.y, 0.3f);
        main.DOScale(0, 0.3f);

        // A throwaway float is tweened from 0 to 10 only as a 0.3-second timer, so
        // DialogManager.Hide runs after the shrink finishes.
        float value = 0;
        DOTween.To(() => value, x => value = x, 10, 0.3f).OnComplete(() => {
            DialogManager.Hide();
        });
    }
}
