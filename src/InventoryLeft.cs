/*
 * Runs the left-hand status panel: gold and potion counters, a five-needle energy gauge, the
 * achievement badge, and buttons that open store, refill and achievement dialogs. SetupShop fills
 * the counters from the player's inventory. SetupEnergy then adds the energy regained since the
 * stored exit time and computes timeToRefillFull. From then on, Update rebuilds Energy from that
 * target time every frame, and the Energy setter writes each value back into the inventory and
 * redraws the needles.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class InventoryLeft : MonoBehaviour
{
    public RectTransform     activeAchievement;
    public RectTransform     unactiveAchievement;
    public Text              numberOfAchievement;
    
    public Button           homeBtn;
    /// <summary>
    /// Seconds since the stored exit time; used only inside SetupEnergy, which resets it to 0.
    /// </summary>
    private int timeOut = 0;
    public Button           buyGoldBtn;
    public Button           buyMedicineBtn;
    public Text             totalGoldText;
    public Text             totalPotionText;
    public Purchaser        purchaseStore;

    private int             totalPotion;
    public int              TotalPotion
    {
        get { return totalPotion; }
        set
        {
            totalPotion = value;
            totalPotionText.text = totalPotion.ToString();
        }
    }

    private int             totalGold;
    public int              TotalGold
    {
        get { return totalGold; }
        // The setter is private, so only SetupGoldPotion and the UpdateGoldText tween change the
        // total. Above 1,000,000 the font drops from 38 to 30 to fit the longer number.
        private set
        {
            totalGold = value;
            totalGoldText.text = value.ToString("N0");
            if (totalGold > 1000000)
            {
                totalGoldText.fontSize = 30;
            }
            else
            {
                totalGoldText.fontSize = 38;
            }
        }
    }

    /// <summary>
    /// UTC moment at which energy reaches 5; Update derives the current energy from it.
    /// </summary>
    public DateTime timeToRefillFull;
    private bool isSetup = false;
	public void SetupShop()
    {
        SetupGoldPotion();
        SetupEnergy();
    }

    public void CheckAchievement()
    {
        // SetAsLastSibling draws the chosen badge on top of its siblings.
        if (SingletonMono<AchievementManager>.instance.AchievementEarndLeft > 0)
        {
            activeAchievement.gameObject.SetActive(true);
            activeAchievement.SetAsLastSibling();
            numberOfAchievement.text = SingletonMono<AchievementManager>.instance.AchievementEarndLeft.ToString();
            unactiveAchievement.gameObject.SetActive(false);
        }
        else
        {
            unactiveAchievement.gameObject.SetActive(true);
            unactiveAchievement.SetAsLastSibling();
            activeAchievement.gameObject.SetActive(false);
        }
    }

    public void SetupGoldPotion()
    {
        TotalPotion  = SingletonMono<DataController>.instance.PlayerDataInstance.inventory.potion;
        TotalGold    = SingletonMono<DataController>.instance.PlayerDataInstance.inventory.gold;       
    }

    /// <summary>
    /// Energy
    /// </summary>
    public List<Image> listNeedle;
    private float      energy;
    /// <summary>
    /// Setting the value also stores it in the player's inventory. Needles below floor(value) are
    /// full and white, the needle at floor(value) shows the fraction at 0.3 alpha, and the rest are
    /// empty. For example, 2.4 gives needles 0 and 1 full, needle 2 at 0.4, and needles 3 and 4 at
    /// 0. At 5 and above, all five are full.
    /// </summary>
    public float       Energy{
        get { return energy; }
        set
        {
            energy = SingletonMono<DataController>.instance.PlayerDataInstance.inventory.energy = value;
                        
            for (int i = 0; i < 5; i++)
            {
                listNeedle[i].fillAmount = 1;
            }
            for (int i = (int)Mathf.Floor(value); i < 5; i++)
            {
                listNeedle[i].fillAmount = 0;
            }

            if (value < 5)
            {
                float surplus = value - Mathf.Floor(value);
                listNeedle[(int)Mathf.Floor(value)].fillAmount = surplus;
                listNeedle[(int)Mathf.Floor(value)].color      = new Color(1f, 1f, 1f, 0.3f);
                for (int i = 0; i < Mathf.Floor(value); i++)
                {
                    listNeedle[i].color = Color.white;
                }
            }
            else
            {
                for (int i = 0; i < 5; i++)
                {
                    listNeedle[i].color =  Color.white;
                }
            }
        }
    }

    void CheckEnergy()
    {
        // Stopping before starting keeps a single IncreaseEnergy running. StopCoroutine with a
        // string stops only coroutines that were started with a string.
        float missing = 5 - Energy;
        if (missing > 0)
        {
            StopCoroutine("IncreaseEnergy");
            StartCoroutine("IncreaseEnergy");
        }
    }
    IEnumerator IncreaseEnergy()
    {
        // Adds one second's worth of recovery, once; it does not loop.
        yield return new WaitForSecondsRealtime(1);
        Energy += 1 / ConfigManager.configDefault.timeRecoveryNeedle;
    }

    public void SetupEnergy()
    {
        // Both now and lastTimeOut count seconds since the Unix epoch. A stored value of zero or
        // below gives no offline gain.
        TimeSpan sinceEpoch = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        long timeQuit = SingletonMono<DataController>.instance.PlayerDataInstance.dateTimeData.lastTimeOut;
        if (timeQuit <= 0)
        {
            timeOut = 0;
        }
        else
        {
            timeOut = (int)(-timeQuit + (long)sinceEpoch.TotalSeconds);
        }

        float energy = SingletonMono<DataController>.instance.PlayerDataInstance.inventory.energy;
        // For example, stored energy 2, 600 s offline and timeRecoveryNeedle 300 give 4. The next
        // check caps the result at 5.
        Energy = energy +  (timeOut / ConfigManager.configDefault.timeRecoveryNeedle);
        if (Energy >=5f)
        {
            Energy = 5f;
        }
        timeOut = 0;
        // Time to full is missing energy times seconds per needle: at 4, that is 1 × 300 = 300 s.
        // At 5, the target time is left unchanged.
        if (Energy < 5)
        {
            float missing = 5f- Energy;
            float timeRemaining = missing *  ConfigManager.configDefault.timeRecoveryNeedle;
            TimeSpan refillDuration = TimeSpan.FromSeconds((double)timeRemaining);
            timeToRefillFull = DateTime.UtcNow + refillDuration;
        }
        // Enables Update, which until now had no target time to follow.
        isSetup = true;
    }

    void Update()
    {
        if (isSetup == false)
        {
            return;
        }

        // Energy follows the clock: 150 s left at 300 s per needle gives 5 - 0.5 = 4.5. A value
        // set elsewhere is replaced on the next frame unless timeToRefillFull moves with it.
        if (timeToRefillFull > DateTime.UtcNow)
        {
            TimeSpan timeRemaining = timeToRefillFull - DateTime.UtcNow;
            float seconds = (float)timeRemaining.TotalSeconds;
            float missing = seconds / ConfigManager.configDefault.timeRecoveryNeedle;
            Energy = 5 - missing;
        }
        else
        {
            Energy = 5;
        }
    }

    public void OnInitView()
    {
        SingletonMono<SoundAudioManager>.instance.EffectSFXPlaySingle(SingletonMono<SoundAudioManager>.instance.listEffectAudio[0]);
        ViewManager.SwitchView(ViewIndex.InitView);
    }

    /// <summary>
    /// Each dialog button plays a sound and opens its dialog anchored at its own position.
    /// </summary>
    public void BuyGold()
    {
        SingletonMono<SoundAudioManager>.instance.EffectSFXPlaySingle(SingletonMono<SoundAudioManager>.instance.listEffectAudio[0]);
        BuyGoldDialogParam param = new BuyGoldDialogParam(buyGoldBtn.transform.position);
        DialogManager.Show(DialogIndex.BuyGoldStoreDialog, param);
    }

    public void BuyNeedle()
    {
        SingletonMono<SoundAudioManager>.instance.EffectSFXPlaySingle(SingletonMono<SoundAudioManager>.instance.listEffectAudio[0]);
        BuyGoldDialogParam param = new BuyGoldDialogParam(buyMedicineBtn.transform.position);
        // BuyGoldDialogParam carries the anchor position here too, this time for the needle store
        // dialog.
        DialogManager.Show(DialogIndex.BuyNeedleStoreDialog, param);
    }

    public void ShowEnergyRefill()
    {
        SingletonMono<SoundAudioManager>.instance.EffectSFXPlaySingle(SingletonMono<SoundAudioManager>.instance.listEffectAudio[0]);
        BuyGoldDialogParam param = new BuyGoldDialogParam(listNeedle[0].transform.position);
        DialogManager.Show(DialogIndex.RefillDialog, param);
    }

    public void ShowAchievement()
    {
        SingletonMono<SoundAudioManager>.instance.EffectSFXPlaySingle(SingletonMono<SoundAudioManager>.instance.listEffectAudio[0]);
        BuyGoldDialogParam param = new BuyGoldDialogParam(numberOfAchievement.transform.position);
        DialogManager.Show(DialogIndex.AchievementDialog, param);
    }

    public void UpdateGoldText()
    {
        // Tweens the displayed total toward the stored gold over 0.5 s. Each step goes through the
        // TotalGold setter, so the text and font size update as the number counts.
        DOTween.To(() => TotalGold, gold  => TotalGold = gold, SingletonMono<DataController>.instance.PlayerDataInstance.inventory.gold, 0.5f);
    }

    public void UpdatePotionText()
    {
        TotalPotion = SingletonMono<DataController>.instance.PlayerDataInstance.inventory.potion;
    }
}
