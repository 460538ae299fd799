/*
 * Fills one achievement row from its config record and the player's saved progress, and pays out
 * the reward when the claim button is pressed. Setup must run before GetReward, because GetReward
 * uses the id and reward that Setup stores.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementItem : MonoBehaviour {
    public Image imageAchievement;
    public Text nameText;
    public Text descriptionText;
    public Text currentProgressText;
    public Text goldCanGetText;
    public GameObject getGoldBtn;
    public GameObject completedImage;
    public Text completedReward;

    private int id;
    private int reward;

    public void Setup(ConfigAchievementRecord configAchievement) {
        // Saved progress is looked up by id. A null result means the player has none yet, so the
        // row shows 0 of the condition and stays locked.
        AchievementProgress achievementProgress = SingletonMono<DataController>.instance.PlayerDataInstance.achievementData.listAchievementProgress.Find(achie => achie.id == configAchievement.id);
        id = configAchievement.id;
        reward = configAchievement.reward;

        nameText.text = configAchievement.name;
        descriptionText.text = configAchievement.GetDescription();

        bool isEarned = false;
        bool isGotGold = false;
        if (achievementProgress != null) {
            currentProgressText.text = achievementProgress.currentProgress + "/" + configAchievement.condition;
            isEarned = achievementProgress.earned;
            isGotGold = achievementProgress.isGotGold;
        }
        else {
            currentProgressText.text = "0/" + configAchievement.condition;
        }

        completedReward.text = configAchievement.reward.ToString();
        goldCanGetText.text = configAchievement.reward.ToString();

        // The active icon shows once the achievement is earned or already claimed. The claim
        // button shows only when it is earned but unclaimed, and the completed mark shows once it
        // is claimed. Setup only turns these objects on, never off.
        if (isEarned || isGotGold) {
            imageAchievement.sprite = Resources.Load<Sprite>("image/Achievement/active/" + configAchievement.image);
        }
        else {
            imageAchievement.sprite = Resources.Load<Sprite>("image/Achievement/unactive/" + configAchievement.image);
        }

        if (isEarned && !isGotGold) {
            getGoldBtn.SetActive(true);
        }
        if (isGotGold) {
            completedImage.SetActive(true);
        }
    }

    /// <summary>
    /// Adds the gold and refreshes the gold label in its callback, then plays the second effect
    /// clip. It records the claim with AchievementManager and swaps the claim button for the
    /// completed mark.
    /// </summary>
    public void GetReward() {
        SingletonMono<DataController>.instance.AddGold(reward, () => {
            SingletonMono<StartGameManager>.instance.left.UpdateGoldText();
        });
        SingletonMono<SoundAudioManager>.instance.EffectSFXPlaySingle(SingletonMono<SoundAudioManager>.instance.listEffectAudio[1]);
        SingletonMono<AchievementManager>.instance.GetRewardAchievement(id);
        getGoldBtn.SetActive(false);
        completedImage.SetActive(true);
    }
}
