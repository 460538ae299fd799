/*
 * Handles a tap on the daily-mission button. It plays the first effect clip and then checks
 * energy. With at least one, it flags a daily run and loads the in-game scene for the player's
 * current mission ID; otherwise it opens the refill dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class DailyBtnControl : MonoBehaviour
{
    public Button myButton;
    /// <summary>
    /// MapControl sets this from the episode's first daily record and compares it in Update against
    /// progress to decide whether the button is interactable.
    /// </summary>
    public int currentMission;

    public void OnPlay()
    {
        SingletonMono<SoundAudioManager>.instance.EffectSFXPlaySingle(SingletonMono<SoundAudioManager>.instance.listEffectAudio[0]);

        if (SingletonMono<StartGameManager>.instance.left.Energy >= 1)
        {
            SingletonMono<GameManager>.instance.isDailyMission = true;
            SingletonMono<GameManager>.instance.LoadScenceIngameByTempID(
                SingletonMono<DataController>.instance.PlayerDataInstance.progress.current_missionID);
        }
        else
        {
            DialogParams param = new BuyGoldDialogParam(transform.position, null);
            DialogManager.Show(DialogIndex.RefillDialog, param);
        }
    }
}
