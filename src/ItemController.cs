/*
 * Runs a dropped pickup. Setup adds it to the mission manager's drop count, stores its data and
 * starts a three-bounce tween. Collect, called by a subclass or by Update after five seconds,
 * tweens the item to target. When that tween ends it runs the AddValue and UpdateValue hooks that
 * subclasses fill in, lowers the drop count again and destroys the object. The count therefore
 * stays raised from Setup until the collect tween completes.
 */
using DG.Tweening;
using UnityEngine;

public class ItemController : MonoBehaviour
{
    public int value;
    public int id;
    public float timeCollect;
    public string itemName;
    public bool isCollect;
    [System.NonSerialized] public Camera cam;
    public Sequence seq;
    /// <summary>
    /// World-space destination for the collect tween. The base class never assigns it, so it stays
    /// at its default unless a subclass sets it before calling Collect.
    /// </summary>
    public Vector3 target;
    [System.NonSerialized] public Transform origin;
    [System.NonSerialized] public Transform targetTrans;
    [System.NonSerialized] public RectTransform rect;
    public SpriteRenderer imgBG;
    public SpriteRenderer imgItem;

    /// <summary>
    /// Call once after spawning. The increment here is balanced only by the completion of Collect's
    /// tween.
    /// </summary>
    public virtual void Setup(int value_, int id_, string name_, Sprite _itemImage = null)
    {
        SingletonMono<DataMissionManager>.instance.numberOfItemDrop += 1;

        if (_itemImage != null)
        {
            imgItem.sprite = _itemImage;
        }

        cam = Camera.main;
        value = value_;
        id = id_;
        itemName = name_;
        origin = transform;
        timeCollect = 0;
        rect = SingletonMono<IngameUi>.instance.GetComponent<RectTransform>();

        JumpItem();
    }

    public virtual void JumpItem()
    {
        // The landing x is drawn within 1.2 units of the start and clamped to [-1.5, 6]. A start y
        // above -1.8 is replaced by a random y in [-3, -1], which the clamp caps to [-3.5, -1.8];
        // e.g. a start y of 2 that draws -1.2 lands at -1.8.
        Vector3 posEnemyDie = origin.position;
        float posXRand = Random.Range(posEnemyDie.x - 1.2f, posEnemyDie.x + 1.2f);
        float posYRand = posEnemyDie.y;

        if (posYRand > -1.8f)
        {
            posYRand = Random.Range(-3f, -1f);
        }

        posYRand = Mathf.Clamp(posYRand, -3.5f, -1.8f);
        posXRand = Mathf.Clamp(posXRand, -1.5f, 6);

        Vector3 posDrop = new Vector3(posXRand, posYRand, posEnemyDie.z);

        // Three chained jumps shrink in height and time (1.6/0.9s, 0.8/0.6s, 0.4/0.3s), each
        // moving further from the start x; e.g. a start x of 2 lands at 3, then 3.4, then 3.6. seq
        // is reassigned at each step, so Collect pauses whichever jump is running.
        seq = origin.DOJump(posDrop, 1.6f, 1, 0.9f).SetEase(Ease.Linear).OnComplete(() =>
        {
            if (posXRand < posEnemyDie.x)
            {
                posXRand -= 0.4f;
            }
            else if (posXRand >= posEnemyDie.x)
            {
                posXRand += 0.4f;
            }

            posXRand = Mathf.Clamp(posXRand, -1.5f, 6);

            posDrop = new Vector3(posXRand, posYRand, posEnemyDie.z);

            seq = origin.DOJump(posDrop, 0.8f, 1, 0.6f).SetEase(Ease.Linear).OnComplete(() =>
            {
                if (posXRand < posEnemyDie.x)
                {
                    posXRand -= 0.2f;
                }
                else if (posXRand >= posEnemyDie.x)
                {
                    posXRand += 0.2f;
                }

                posXRand = Mathf.Clamp(posXRand, -1.5f, 6);

                posDrop = new Vector3(posXRand, posYRand, posEnemyDie.z);

                seq = origin.DOJump(posDrop, 0.4f, 1, 0.3f).SetEase(Ease.Linear).OnComplete(() =>
                {
                });
            });
        });
    }

    public virtual void Collect()
    {
        // The isCollect guard stops repeated calls from Update from starting a second move and
        // decrementing the drop count twice.
        if (!isCollect)
        {
            isCollect = true;
            // Pauses the bounce so it does not keep moving the same transform during the collect
            // tween.
            seq.Pause();
            origin.DOMove(target, 0.5f).OnComplete(() =>
            {
                AddValue();
                UpdateValue();
                SingletonMono<DataMissionManager>.instance.numberOfItemDrop -= 1;
                Destroy(gameObject);
            });
        }
    }

    private void Update()
    {
        // Counts time since Setup reset timeCollect to zero, so the item is collected
        // automatically five seconds after it drops.
        timeCollect += Time.deltaTime;

        if (timeCollect >= 5 && !isCollect)
        {
            Collect();
        }
    }

    /// <summary>
    /// Empty hooks that run in this order once the item reaches target; subclasses apply the reward
    /// here.
    /// </summary>
    public virtual void AddValue()
    {

    }


    public virtual void UpdateValue()
    {

    }
}
