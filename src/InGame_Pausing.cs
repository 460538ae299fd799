/*
 * Pause button handler: opens the pause dialog, freezes game time and pauses all tweens.
 */
using DG.Tweening;
using UnityEngine;

public class InGame_Pausing : MonoBehaviour
{ 
    public void OnClick()
    {
        DialogManager.Show(DialogIndex.PausingDialog);
        Time.timeScale = 0F;
        DOTween.PauseAll();
    }
}
