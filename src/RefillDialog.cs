/*
 * Shows energy as five needle images and a countdown to the next refill. Each frame, Update copies
 * the energy from the StartGameManager's InventoryLeft into the Energy setter. The setter writes
 * it to player data, redraws the needles, and updates the timer text and buttons. Players can
 * spend a potion or watch a rewarded Unity Ads video to shorten the wait. All tweens use unscaled
 * time, so the dialog animates while the game is paused.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
public class RefillDialog : BaseDialog
{
    public GameObject refillBtn;
    public Text timeLeftRefillText;
    public RectTransform main;
    public GameObject deActiveBtn;
    public GameObject watchAdSBtnGO;
    private Vector3 positionClicked;
    private InventoryLeft left;
    private float timeLeft;
    /// <summary>
    /// Unix time, in whole seconds, at which the current needle is due to refill.
    /// </summary>
    private double timeToRefill;
    public List<Image> listNeedle;
    float energy;
    /// <summary>
    /// Needle refills still to count down. Setup sets it to floor(5 - energy), it is decremented
    /// each time the timer elapses, and -1 forces the full display.
    /// </summary>
    int count;

    public float Energy
    {
        set
        {
            energy = SingletonMono<DataController>.instance.PlayerDataInstance.inventory.energy = value;

            for (int i = 0; i < 5; i++)
            {
                listNeedle[i].fillAmount = 1;
            }

            // Clears every needle from index floor(value) upward; for a value of 2.4, needles 0
            // and 1 stay full.
            for (int i = (int)Mathf.Floor(value); i < 5; i++)
            {
                listNeedle[i].fillAmount = 0;
            }

            // This bound keeps the index in range: at 5 there is no partial needle, while a value
            // of 2.4 fills needle 2 to 0.4.
            if (value < 5)
            {
                float partOfNeedle = value - Mathf.Floor(value);
                listNeedle[(int)Mathf.Floor(value)].fillAmount = partOfNeedle;
                watchAdSBtnGO.SetActive(true);
            }

            if (value >= 5 || count == -1)
            {
                timeLeftRefillText.text = "ENERGY FULL";
                refillBtn.SetActive(false);
                watchAdSBtnGO.SetActive(false);
            }
            else
            {
                TimeSpan ts = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                timeLeft = (float)(timeToRefill - ts.TotalSeconds);
                // When the target time passes, one refill is counted and the next target is set
                // one full recovery period from now.
                if (timeLeft <= 0f)
                {
                    count--;
                    timeToRefill = Math.Floor(ts.TotalSeconds + ConfigManager.configDefault.timeRecoveryNeedle);
                    timeLeft = ConfigManager.configDefault.timeRecoveryNeedle;
                }
                float minutes = Mathf.Floor(timeLeft / 60);
                float seconds = timeLeft - minutes * 60;
                // The format rounds, so 59.6 seconds would print as 60. That case carries into the
                // minutes instead, so 119.6 seconds shows as 02:00.
                if (string.Format("{00:0#;00}", seconds).Equals("60"))
                {
                    minutes += 1;
                    seconds = 0;
                }
                // With at least one full needle, only the countdown shows; below one, the refill
                // button appears with an OR WAIT prompt.
                if (value >= 1f)
                {
                    timeLeftRefillText.text = string.Format("{00:0#;00}", minutes) + ":" + string.Format("{00:0#;00}", seconds) + " TO REFILL";
                    refillBtn.SetActive(false);

                }
                else if (value < 1f)
                {
                    timeLeftRefillText.text = "OR WAIT " + string.Format("{00:0#;00}", minutes) + ":" + string.Format("{00:0#;00}", seconds) + " TO REFILL";
                    refillBtn.SetActive(true);
                }
            }        
        }

        get
        {
            return energy;
        }
    }

    // Use this for initialization
    public override void Setup(DialogParams dialogParams)
    {
        left = SingletonMono<StartGameManager>.instance.left;
        Energy = left.Energy;
        TimeSpan ts = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        BuyGoldDialogParam buyGoldDialogParam = (BuyGoldDialogParam)dialogParams;
        positionClicked = buyGoldDialogParam.positionClicked;
        if (Energy < 5)
        {
            // Time left for the partly filled needle: energy 2.4 leaves 0.6 of a needle, giving
            // 0.6 times timeRecoveryNeedle seconds, and count becomes floor(2.6) = 2.
            float partLeft = 1 - (Energy - Mathf.Floor(Energy));
            timeLeft = partLeft * ConfigManager.configDefault.timeRecoveryNeedle;
            timeToRefill = Math.Floor(ts.TotalSeconds + timeLeft);
            count = (int)Mathf.Floor((5f - Energy));
        }
        else
        {
            timeLeftRefillText.text = "ENERGY FULL";
        }
        base.Setup(dialogParams);
    }

    void Update()
    {
        // Polling each frame keeps the needles and the countdown current while the dialog is open.
        Energy = left.Energy;
    }

    public override void WalkIn()
    {
        deActiveBtn.SetActive(true);
        main.position = positionClicked;
        main.DOLocalMoveX(0f, 0.3f).SetUpdate(true);
        main.DOLocalMoveY(0f, 0.3f).SetUpdate(true);
        main.localScale = new Vector3(0.1f, 0.1f, 1);
        main.DOScale(1f, 0.3f).SetUpdate(true)
            .OnComplete(() =>
            {
                IsHiding = false;
            });
        base.WalkIn();
    }

    public override void HideDialog()
    {
        base.HideDialog();
        deActiveBtn.SetActive(false);
        main.DOMoveX(positionClicked.x, 0.3f).SetUpdate(true);
        main.DOMoveY(positionClicked.y, 0.3f).SetUpdate(true);
        main.DOScale(0f, 0.3f).SetUpdate(true).OnComplete(()=> 
        {
            DialogManager.Hide();
        });
       
    }

    public void UseNeedle()
    {
        SingletonMono<SoundAudioManager>.instance.EffectSFXPlaySingle(SingletonMono<SoundAudioManager>.instance.listEffectAudio[0]);
        if (left.TotalPotion >= 1)
        {
            SingletonMono<DataController>.instance.AddPotion(-1, () =>
            {
                SingletonMono<StartGameManager>.instance.left.UpdatePotionText();
            });
            // Spending a potion resets left.timeToRefillFull to the current UTC time.
            left.timeToRefillFull = DateTime.UtcNow;
        }
        else
        {
            // Without potions, this dialog closes and the needle store opens, anchored at the
            // refill button.
            DialogManager.Hide();
            BuyGoldDialogParam buyGoldDialogParam = new BuyGoldDialogParam(refillBtn.transform.position, null);
            DialogManager.Show(DialogIndex.BuyNeedleStoreDialog, buyGoldDialogParam);
        }
    }

    public void ShowRewardedAd()
    {
        // Does nothing if the rewardedVideo placement is not ready.
        if (!Advertisement.IsReady("rewardedVideo"))
        {
            return;
        }
        // ToggleTransparentGO is on while the ad plays, and HandleShowResult turns it off for
        // every result.
        SingletonMono<GameManager>.instance.ToggleTransparentGO(true);
        var options = new ShowOptions { resultCallback = HandleShowResult };
        Advertisement.Show("rewardedVideo", options);
    }

    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                SingletonMono<AchievementManager>.instance.AddProgressToAchievement("Ads Viewer", 1f);
                SingletonMono<DataController>.instance.SaveAchievement();
                // Only a finished ad gives a reward: it adds achievement progress and moves
                // timeToRefillFull earlier by one needle's recovery time. Skipped or failed ads
                // give nothing.
                left.timeToRefillFull -= TimeSpan.FromSeconds(ConfigManager.configDefault.timeRecoveryNeedle);

                break;
            case ShowResult.Skipped:
              
                break;
            case ShowResult.Failed:
           
                break;
        }
        SingletonMono<GameManager>.instance.ToggleTransparentGO(false);
    }
}
