/*
 * Laser attack state for a SteelDollControl, built as a chain of DOTween steps. Each step is
 * stored in parent.tween, so OnExit or a freeze acts on the one running. After a 0.6 s wind-up the
 * beam end grows from the gun bone to a random point and the hit lands. The beam holds, its start
 * follows to the same point, and the state returns to moving.
 */
using DG.Tweening;
using UnityEngine;

[System.Serializable]
public class FSM_SDAttackState : FSMState
{
    [SerializeField] 
    public SteelDollControl parent;

    private Transform enemyTrans;

    private Vector3 posTarget;

    public override void OnEnter()
    {
        parent.dataBiding.Attack = true;

        if (parent.dataBiding.anim.timeScale == 0)
        {
            parent.dataBiding.anim.timeScale = 1;
        }

        parent.isBullet = true;

        enemyTrans = parent.transform;

        // The aim point is picked once per attack, with x between -6.2 and -3.8 and y between -2.8
        // and 0.2.
        posTarget = new Vector3(Random.Range(-6.2f, -3.8f), Random.Range(-2.8f, 0.2f), 0);

        // The tweened value is never read; only each step's duration and callback matter.
        float timeCount = 0;

        parent.tween = DOTween.To(() => timeCount, x => timeCount = x, 1, 0.6f).OnComplete(() =>
        {
            parent.dataBiding.anim.timeScale = 0.5f;
            
            // Gun bone coordinates are skeleton-local, so TransformPoint maps them into world
            // space, and both line ends start there.
            Vector3 startPosition = enemyTrans.TransformPoint(new Vector3(parent.gunBone.WorldX, parent.gunBone.WorldY, 0));
            parent.transEndLine.position = startPosition;

            parent.transStartLine.position = startPosition;
            parent.lineRender.SetPosition(0, parent.transStartLine.position);
            parent.lineRender.SetPosition(1, parent.transEndLine.position);

            float distance = Vector3.Distance(posTarget, parent.transStartLine.position);
            parent.impact.SetActive(true);

            parent.lineRender.enabled = true;

            // The beam travels at 40 units per second, so 8 units take 0.2 s. The start point is
            // re-read on each update so the beam stays on the moving gun bone.
            parent.tween = parent.transEndLine.DOMove(posTarget, (distance/ 40), false).SetEase(Ease.Linear).OnUpdate(() =>
            {
                parent.lineRender.SetPosition(1, parent.transEndLine.position);

                parent.lineRender.SetPosition(0, enemyTrans.TransformPoint(new Vector3(parent.gunBone.WorldX, parent.gunBone.WorldY, 0)));

            }).OnComplete(() =>
            {
                parent.AttackByAnim();

                // The hold time shrinks with distance: for 4 units it is 0.4 - 4/20 = 0.2 s.
                parent.tween = DOTween.To(() => timeCount, x => timeCount = x, 1, 0.4f - (distance/20)).OnUpdate(() =>
                {
                    parent.lineRender.SetPosition(0, enemyTrans.TransformPoint(new Vector3(parent.gunBone.WorldX, parent.gunBone.WorldY, 0)));


                }).OnComplete(() =>
                {
                    parent.tween = parent.transStartLine.DOMove(posTarget, (distance/40), false).SetEase(Ease.Linear).OnUpdate(() =>
                    {
                        parent.lineRender.SetPosition(0, parent.transStartLine.position);

                    }).OnComplete(() =>
                    {
                        parent.lineRender.enabled = false;
                        parent.impact.SetActive(false);

                        parent.dataBiding.anim.timeScale = 1;

                        // A 0.067 s pause before moving again, skipped if the enemy died in the
                        // meantime.
                        parent.tween = DOTween.To(() => timeCount, x => timeCount = x, 1, 0.067f).OnComplete(() =>
                        {
                            if(!parent.isDie)
                            {
                                parent.GoToState(parent.moveState);
                            }    
                            
                        });
                    });
                });
            });
        });


        base.OnEnter();
    }

    public override void OnExit()
    {
        // Exit can happen at any step of the chain, so every visual the chain may have changed is
        // reset here.
        parent.dataBiding.anim.timeScale = 1;
        parent.lineRender.enabled = false;
        parent.impact.SetActive(false);
        if (parent.tween != null)
        {
            parent.tween.Kill();
        }

        parent.dataBiding.Attack = false;
        base.OnExit();
    }
}
