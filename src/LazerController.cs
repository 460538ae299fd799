/*
 * Runs one laser shot as a two-state machine that shares the controller's line renderer and impact
 * particle. Setup clamps the target height, reads the lane layout from layer config record 1, and
 * enters the init state. The action state sweeps the impact between random points for 5 s, damages
 * each crossed enemy at most once, and re-sorts the line by height. It then retracts the beam and
 * deactivates the object.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class LazerController : FSMSystem {

    public LineRenderer lineRender;
    public ParticleSystem impact;
    public ExplosionLazerActionState actionState;
    public ExplosionLazerInitState initState;

    [System.NonSerialized]
    public LazerBehaviour lazerItem;

    public Renderer imageRender;

    private ConfigLayerRecord configLayer;
    public int maxIndex;
    public float minY;
    public float maxY;
    public float distanceLine;
    [System.NonSerialized]
    public int layerOrder;

    private void Awake() {
        AddState(actionState);
        actionState.parent = this;
        AddState(initState);
        initState.parent = this;
    }

    public void SetParent(LazerBehaviour _lazerItem) {
        lazerItem = _lazerItem;
    }

    public void Setup(Vector3 _posTarget) {
        Vector3 posTarget;
        // Targets outside the -3.6 to -1.85 band get y -2.55: y 0 or -4 becomes -2.55, while y -2
        // stays.
        if (_posTarget.y > -1.85f || _posTarget.y < -3.6f) {
            posTarget = new Vector3(_posTarget.x, -2.55f, 0);
        } else {
            posTarget = new Vector3(_posTarget.x, _posTarget.y, 0);
        }

        configLayer = ConfigManager.configLayer.GetRecord(1);
        maxIndex = configLayer.numberLine - 1;
        minY = configLayer.minY;
        // maxY is the height of the last lane. With minY -3.6, distanceLine 0.4 and 5 lines,
        // maxIndex is 4 and maxY is -2.0.
        maxY = configLayer.minY + configLayer.distanceLine * maxIndex;
        distanceLine = configLayer.distanceLine;

        GoToState(initState, posTarget);
    }
}

[System.Serializable]
public class ExplosionLazerActionState : FSMState {
    [System.NonSerialized]
    public LazerController parent;

    private Transform impactTransform;
    private LineRenderer lineRender;
    private float timer;
    private float timeEnd;
    private Vector2 originPoint;
    private float counter;
    Vector2 randomPos;
    private float speed;

    /// <summary>
    /// Holds the enemies already hit in this activation. It is cleared on entry, so each enemy is
    /// damaged at most once per shot.
    /// </summary>
    private List<EnemyOnDamage> listOnDamage = new List<EnemyOnDamage>();

    public override void OnEnter() {
        listOnDamage.Clear();
        originPoint = new Vector3(1f, 5.5f);
        // Starting at 0.5 makes the first update pick a sweep target at once.
        timer = 0.5f;
        timeEnd = 0;
        lineRender = parent.lineRender;
        impactTransform = parent.impact.transform;

        parent.isStart = true;

        parent.lazerItem.explosionSFX.Play();

        base.OnEnter();
    }

    public override void OnUpdate() {

        timeEnd += Time.deltaTime;

        timer += Time.deltaTime;

        if (timer >= 0.5f) {
            timer = 0;
            randomPos = new Vector2(Random.Range(-2, 6), Random.Range(-2, -3.6f));
            // The speed is set so the impact reaches the new point in 0.5 s, just as the next
            // target is picked.
            speed = Vector2.Distance(randomPos, impactTransform.position) / 0.5f;
        }

        impactTransform.position = Vector3.MoveTowards(impactTransform.position, randomPos, speed * Time.deltaTime);

        var raycastHit2Ds = Physics2D.LinecastAll(originPoint, impactTransform.position, 1 << 8);
        foreach (var result in raycastHit2Ds) {
            if (result.collider != null) {
                EnemyOnDamage enemy = result.collider.GetComponent<EnemyOnDamage>();

                if (!listOnDamage.Contains(enemy)) {
                    enemy.ApplyDamage(parent.lazerItem.currentDamage, true);
                    listOnDamage.Add(enemy);
                }
            }
        }

        SingletonMono<IngameUi>.instance.CheckMultiKill();

        lineRender.SetPosition(1, impactTransform.position);

        float distance, yIndex;

        // yIndex is the impact's lane, worked out from its height and clamped to 0 below minY and
        // to 5 above maxY.
        distance = impactTransform.position.y - parent.minY;
        yIndex = distance / parent.distanceLine;

        if (impactTransform.position.y > parent.maxY) {
            yIndex = 5;
        }
        if (impactTransform.position.y < parent.minY) {
            yIndex = 0;
        }

        // Higher lanes draw with a lower order. With maxIndex 4, a yIndex of 2.5 truncates to 2,
        // giving 4*2-2+1 = 7.
        lineRender.sortingOrder = parent.maxIndex * 2 - (int)yIndex + 1;

        // After 5 s the impact hides and the beam's end slides back to the origin over 0.3 s. Only
        // then are the sounds swapped and the object deactivated.
        if (timeEnd >= 5f) {
            parent.isStart = false;
            parent.impact.gameObject.SetActive(false);

            float length = Vector2.Distance(randomPos, originPoint);
            counter = length;
            DOTween.To(() => counter, x => counter = x, 0, 0.3f).OnUpdate(() => {
                Vector3 p1 = originPoint;
                Vector3 p2 = randomPos;
                Vector3 laserPos = (counter * Vector3.Normalize(p2 - p1)) + p1;

                lineRender.SetPosition(1, laserPos);
            }).OnComplete(() => {
                parent.lazerItem.explosionSFX.Stop();
                parent.lazerItem.throwSFX.Play();

                parent.gameObject.SetActive(false);
            });
        }



        base.OnUpdate();

    }

    public override void OnExit() {
        base.OnExit();
    }
}
