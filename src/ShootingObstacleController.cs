/*
 * Shows the tutorial's target obstacles when the tap-to-shoot tutorial raises ShowObstacleEvent.
 * It forwards each destroyed obstacle's index to DestroyObstacle subscribers and ends that
 * tutorial once the list is empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShootingObstacleController : MonoBehaviour
{
    public List<ShootingObstacle> listObstacle;

    public event ShootObstacleHandler DestroyObstacle;

    private void Awake()
    {
        SingletonMono<TutorialManager>.instance.tapToShootTargetTutorial.ShowObstacleEvent += ShowObstacle;
    }

    void ShowObstacle()
    {
        foreach (ShootingObstacle obstacle in listObstacle)
        {
            obstacle.gameObject.SetActive(true);
        }
    }

    public void CheckEndTutorial(int index)
    {
        if (DestroyObstacle != null) DestroyObstacle(index);

        // Obstacles remove themselves before calling here, so an empty list means the last one was
        // just shot.
        if (listObstacle.Count <= 0) 
        {
            SingletonMono<TutorialManager>.instance.tapToShootTargetTutorial.ShowObstacleEvent -= ShowObstacle;
            SingletonMono<TutorialManager>.instance.tapToShootTargetTutorial.EndShootTargetTutorial();
            gameObject.SetActive(false);
        }
    }
}
