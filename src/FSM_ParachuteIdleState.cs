/*
 * Idle state after landing: on entry it fades the parachute renderer's material _Color to
 * transparent over half a second.
 */
using UnityEngine;
using DG.Tweening;

[System.Serializable]
public class FSM_ParachuteIdleState : FSMState
{
    [System.NonSerialized]
    public ParachuteControl parent;
    Renderer parachuteSprite;

    public FSM_ParachuteIdleState()
    {
        
    }

    public override void OnEnter()
    {
        parachuteSprite = parent.parachuteRender;
        parachuteSprite.material.DOColor(Color.clear, "_Color", 0.5f);
        base.OnEnter();
    }
    public override void OnExit()
    {
        base.OnExit();
    }
}
