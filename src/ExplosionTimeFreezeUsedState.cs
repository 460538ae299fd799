/*
 * Uses a time-freeze charge. It places the controller at a fixed point, raises the freeze flag on
 * the manager for the current mode, and freezes every enemy in the data mission manager's list for
 * timeEffect seconds. A tween of the same length then stops the sound, lowers the flag on the same
 * manager and deactivates the object.
 */
using DG.Tweening;
using UnityEngine;

[System.Serializable]
public class ExplosionTimeFreezeUsedState : FSMState {
    [SerializeField]
    public TimeFreezeController parent;

    private Tweener tw;

    public override void OnEnter() {
        parent.transform.position = new Vector3(1.5f, -1f);
        parent.timeFreezeItem.explosionSFX.Play();

        // Daily missions keep their own freeze flag, so the mode decides which manager is set; the
        // completion makes the same choice to clear it.
        if (!SingletonMono<GameManager>.instance.isDailyMission) {
            SingletonMono<ControlMissionManager>.instance.isFreeze = true;
        } else {
            SingletonMono<ControlDailyMission>.instance.isFreeze = true;
        }
        foreach (EnemyControl enemy in SingletonMono<DataMissionManager>.instance.lsEnemy) {
            enemy.OnFreeze(parent.timeFreezeItem.timeEffect);
        }

        float value = 0;
        // The tweened value is never read, so the tween only acts as a timer of timeEffect
        // seconds.
        tw = DOTween.To(() => value, x => value = x, 1, parent.timeFreezeItem.timeEffect).OnComplete(() => {
            parent.timeFreezeItem.explosionSFX.Stop();
            if (!SingletonMono<GameManager>.instance.isDailyMission) {
                SingletonMono<ControlMissionManager>.instance.isFreeze = false;
            } else {
                SingletonMono<ControlDailyMission>.instance.isFreeze = false;
            }
            parent.gameObject.SetActive(false);
        });

        base.OnEnter();
    }

    public override void OnExit() {
        // Kill drops the timer without running its completion.
        if (tw != null) {
            tw.Kill();
        }

        base.OnExit();
    }
}
