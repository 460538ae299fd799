/*
 * Sets the look of one pooled mission button from how its mission ID compares with the player's
 * current_missionID. MapControl assigns currentMission and calls SetupMisson, and each later
 * re-enable reapplies it. OnPlay starts the mission, or opens the refill dialog when energy is
 * below one.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionBtnControl : MonoBehaviour
{
    public Button myButton;
    public int currentMission;
    public Text txtMission;
    public Image imgMission;

    /// <summary>
    /// Child objects found by name in Awake, so the prefab must contain Lock, Skull, Circle and
    /// CircleGlow children.
    /// </summary>
    private Transform transLock;
    private Transform transSkull;
    private Transform transCircle;
    private Transform transCircleGlow;
    private bool isSetup;

    private void Awake()
    {
        transLock = transform.Find("Lock");
        transSkull = transform.Find("Skull");
        transCircle = transform.Find("Circle");
        transCircleGlow = transform.Find("CircleGlow");
    }

    /// <summary>
    /// isSetup keeps the OnEnable that fires on instantiation, before MapControl has assigned
    /// currentMission, from drawing the button.
    /// </summary>
    private void OnEnable()
    {
        if (isSetup)
        {
            SetupMisson();
        }
    }

    /// <summary>
    /// With P = current_missionID, three checks are layered and later ones override earlier ones.
    /// An ID below P unlocks; any other ID is locked with the lock at y 45 and circles hidden. An
    /// ID equal to P - 1 shows the lock at y 55 with the glow, and an ID below P - 1 shows the
    /// skull and plain circle. For example, with P = 5, mission 4 is unlocked with the glow and
    /// raised lock, mission 2 gets the skull, and mission 5 is locked.
    /// </summary>
    public void SetupMisson()
    {
        if (currentMission < SingletonMono<DataController>.instance.PlayerDataInstance.progress.current_missionID)
        {
            myButton.interactable = true;
            transLock.gameObject.SetActive(false);
        }
        else
        {
            myButton.interactable = false;
            transLock.gameObject.SetActive(true);
            transLock.localPosition = new Vector3(transLock.localPosition.x, 45, transLock.localPosition.z);
            transCircle.gameObject.SetActive(false);
            transCircleGlow.gameObject.SetActive(false);
        }

        if (currentMission == SingletonMono<DataController>.instance.PlayerDataInstance.progress.current_missionID - 1)
        {
            transLock.gameObject.SetActive(true);
            transLock.localPosition = new Vector3(transLock.localPosition.x, 55, transLock.localPosition.z);

            transCircleGlow.gameObject.SetActive(true);
            transCircle.gameObject.SetActive(false);
        }

        if (currentMission < SingletonMono<DataController>.instance.PlayerDataInstance.progress.current_missionID - 1)
        {
            transSkull.gameObject.SetActive(true);
            transCircle.gameObject.SetActive(true);
            transCircleGlow.gameObject.SetActive(false);
        }
        else
        {
            transSkull.gameObject.SetActive(false);
        }

        isSetup = true;
    }

    public void OnPlay()
    {
        SingletonMono<SoundAudioManager>.instance.EffectSFXPlaySingle(SingletonMono<SoundAudioManager>.instance.listEffectAudio[0]);
        // BackgroundOut(3) is called before the energy check, so it also runs when the refill
        // dialog opens instead.
        SingletonMono<SoundAudioManager>.instance.BackgroundOut(3);

        if (SingletonMono<StartGameManager>.instance.left.Energy >= 1)
        {
            // Stores two above the button's mission and loads the scene one lower, i.e.
            // currentMission + 1; e.g. mission 4 stores 6 and loads 5.
            SingletonMono<DataController>.instance.PlayerDataInstance.progress.temp_missionID = currentMission + 2;
            SingletonMono<GameManager>.instance.idMission = currentMission;
            SingletonMono<GameManager>.instance.isDailyMission = false;
            SingletonMono<GameManager>.instance.LoadScenceIngameByTempID(
                SingletonMono<DataController>.instance.PlayerDataInstance.progress.temp_missionID - 1);
        }
        else
        {
            DialogParams param = new BuyGoldDialogParam(transform.position, null);
            DialogManager.Show(DialogIndex.RefillDialog, param);
        }
    }
}
