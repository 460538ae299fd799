/*
 * Shows the map screen. It slides the shared left panel into view and refreshes its gold and
 * potion display. OnPlay checks energy and the typed mission number, then hands the mission to
 * GameManager to load the in-game scene.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MapView : View
{
    InventoryLeft mapLeft;
    public InputField input;
    void Awake()
    {
        mapLeft = SingletonMono<StartGameManager>.instance.left;
    }

    protected override void SetupBasicComponents()
    {
        // The panel slides in only if it is at or left of its on-screen x of −667 + width/2. With
        // actualLeftWidth 400, that target is −467.
        if (mapLeft.GetComponent<RectTransform>().localPosition.x <= (-667f + SingletonMono<StartGameManager>.instance.actualLeftWidth / 2))
        {
            Vector3 pos = mapLeft.GetComponent<RectTransform>().localPosition;
            float value = pos.x;
            DOTween.To(() => value, (x) =>
            {
                value = x;
            }, -667f + SingletonMono<StartGameManager>.instance.actualLeftWidth / 2, 0.5f).OnUpdate(() =>
            {
                mapLeft.GetComponent<RectTransform>().localPosition = new Vector3(value, pos.y, 0); ;
            });
        }

        // The gold and potion display is refreshed each time the view is set up, even when no
        // slide happens.
        mapLeft.SetupGoldPotion();
        base.SetupBasicComponents();
    }

    public void EnterShop()
    {
        SingletonMono<SoundAudioManager>.instance.EffectSFXPlaySingle(SingletonMono<SoundAudioManager>.instance.listEffectAudio[0]);
        EquipViewParams param = new EquipViewParams();
        ViewManager.SwitchView(ViewIndex.EquipView, param);
    }

    public override bool PreWalkIn()
    {
        SingletonMono<StartGameManager>.instance.fadeImage.FadeOut(0.5f);
        return base.PreWalkIn();
    }

    public override bool PreWalkOut()
    {
        SingletonMono<StartGameManager>.instance.fadeImage.FadeIn(0.5f);
        return base.PreWalkOut();
    }

    public void OnPlay()
    {
        SingletonMono<SoundAudioManager>.instance.EffectSFXPlaySingle(SingletonMono<SoundAudioManager>.instance.listEffectAudio[0]);
        // The background music is faded out before the checks, so this happens on every press,
        // even when nothing is loaded.
        SingletonMono<SoundAudioManager>.instance.BackgroundOut(3f);
        // The number typed into the input field selects the mission. When energy is at least 1 but
        // the text is not an integer, nothing else happens.
        if (SingletonMono<StartGameManager>.instance.left.Energy >= 1 && int.TryParse(input.text, out int missionID))
        {
            // The stored temp ID is the mission number + 2, and the scene load receives temp − 1.
            // For input 5: temp 7, load ID 6, idMission 5.
            SingletonMono<DataController>.instance.PlayerDataInstance.progress.temp_missionID = missionID + 2;
            SingletonMono<GameManager>.instance.idMission = missionID;
            SingletonMono<GameManager>.instance.isDailyMission = false;
            SingletonMono<GameManager>.instance.LoadScenceIngameByTempID(SingletonMono<DataController>.instance.PlayerDataInstance.progress.temp_missionID-1);
        }
        else if (SingletonMono<StartGameManager>.instance.left.Energy < 1)
        {
            // The refill dialog opens from the position of the currently selected UI object, the
            // button just pressed.
            BuyGoldDialogParam param = new BuyGoldDialogParam(EventSystem.current.currentSelectedGameObject.transform.position, null);
            DialogManager.Show(DialogIndex.RefillDialog, param);
        }
    }
}
