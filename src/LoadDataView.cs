/*
 * Sets up the data-loading screen. It clears the fade overlay at once and places the shared left
 * panel off-screen with no tween.
 */
using UnityEngine;

public class LoadDataView : View
{
    InventoryLeft equipLeft;

    void Awake()
    {
        equipLeft = SingletonMono<StartGameManager>.instance.left;
    }

    protected override void SetupBasicComponents()
    {
        SingletonMono<StartGameManager>.instance.fadeImage.ImmediatelyWhite();
        // The panel is placed at −1500 − actualLeftWidth/2 directly, with no animation, keeping
        // its y.
        equipLeft.GetComponent<RectTransform>()
            .localPosition = new Vector3(
                -1500f -
                SingletonMono<StartGameManager>.instance.actualLeftWidth / 2,
                equipLeft.GetComponent<RectTransform>().localPosition.y, 0);
        base.SetupBasicComponents();
    }

}
