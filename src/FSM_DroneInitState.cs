/*
 * Runs the drone's opening sequence. It drops from (-4, 8) to (-3.55, 0) in 2.5 seconds, takes the
 * player's ammunition and items, waits 1 second, flies to (9, 3.5) in 3 seconds and hands over to
 * idle. Each step starts from the previous tween's OnComplete, so the steps run strictly in
 * sequence.
 */
using DG.Tweening;
using UnityEngine;
using System;

[Serializable]
public class FSM_DroneInitState : FSMState
{
    [NonSerialized]
    public DroneControl parent;

    private Transform magnetTrans;

    public override void OnEnter()
    {
        // The clickable zone stays off and the dragable zone stays on for the whole sequence; the
        // final callback swaps them back.
        SingletonMono<IngameUi>.instance.clickableZoneGO.SetActive(false);
        SingletonMono<IngameUi>.instance.dragableZoneGO.SetActive(true);

        parent.dataBiding.Suck = true;
        // Set before CreateChildrenMagnet runs, since its loop stops as soon as this is false.
        parent.createChildMagnet = true;
        parent.bodyMagnet.SetActive(false);
        parent.isStart = true;
        
        magnetTrans = parent.transform;
        magnetTrans.position = new Vector3(-4, 8);

        magnetTrans.DOMove(new Vector3(-3.55f, 0), 2.5f, false)
            .OnComplete(() =>
            {
                parent.CreateItemFollow();

                foreach(WeaponBehaviour item in PlayerControl.instance.weaponController.lsWeapon)
                {
                    // Every weapon except the one with weaponID 1 loses its bullets.
                    if(item.weaponID != 1)
                    {
                        item.RemoveAllBullet();
                    }
                }

                foreach (ExplosiveBehaviour item in PlayerControl.instance.explosiveController.lsItem)
                {
                    item.RemoveAllItem();
                }

                float timeCount = 0;
                // A dummy tween from 0 to 2, used as a 1-second timer.
                DOTween.To(() => timeCount, x => timeCount = x, 2, 1f).OnComplete(() =>
                {
                    parent.dataBiding.Suck = false;
                    parent.dataBiding.Move = true;

                    magnetTrans.DOMove(new Vector3(9f, 3.5f), 3f)
                    .OnComplete(() =>
                    {
                        SingletonMono<IngameUi>.instance.clickableZoneGO.SetActive(true);
                        SingletonMono<IngameUi>.instance.dragableZoneGO.SetActive(false);
                        parent.CreateChildrenMagnet();
                        parent.GoToState(parent.idleState);
                        // Enemy spawning resumes only once the drone reaches idle.
                        SingletonMono<ControlMissionManager>.instance.spawnEnemies = true;
                    });
                });
            });
        base.OnEnter();
    }

    public override void OnExit()
    {
        parent.dataBiding.Suck = false;
        parent.isStart = false;
        base.OnExit();
    }
}
