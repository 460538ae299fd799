/*
 * Snaps a requested drop point to one of the configured lanes, sets the tire's draw order from
 * that lane, and starts the fall toward it.
 */
using UnityEngine;

public class BigTireController : FSMSystem
{
    public float speed;
    [System.NonSerialized]
    public BigTireBehaviour bigTireItem;
    public ExplosionBigTireFallState fallState;
	public ExplosionBigTireRollState rollState;
    public Renderer imageRender;
    Vector3 posTarget;
    [System.NonSerialized]
    public int layerOrder;
    void Awake()
    {
        AddState(fallState); fallState.parent = this;
        AddState(rollState); rollState.parent = this;
    }

    public void SetParent(BigTireBehaviour _bigTireItem)
    {
        bigTireItem = _bigTireItem;
    }

    public void Setup(Vector3 _posTarget)
    {
        speed = 8;
        ConfigLayerRecord configLayer = ConfigManager.configLayer.GetRecord(1);
        int numLine = configLayer.numberLine;
        float minY = configLayer.minY;
        // maxY is the lane two below the line count: with minY 0, distanceLine 1 and 8 lines it
        // comes to 6.
        float maxY = configLayer.minY + configLayer.distanceLine * (numLine - 2);
        float height = _posTarget.y - minY;
        float lineIndex = height / configLayer.distanceLine;
        // A y of 2.7 with minY 0 and distanceLine 1 gives lineIndex 2.7, which is floored to a
        // lane at y 2.
        posTarget = new Vector2(-2.2f, minY + Mathf.Floor(lineIndex) * configLayer.distanceLine);
        if (_posTarget.y > maxY)
        {
            lineIndex = 12;
            posTarget = new Vector2(posTarget.x, maxY);
        }
        if (_posTarget.y < minY)
        {
            lineIndex = 0;
            posTarget = new Vector2(posTarget.x, minY + configLayer.distanceLine);
        }
        // Lower lanes draw in front: with 8 lines and lineIndex 2.7, layerOrder is 16 - 2 + 1 = 15
        // and the sprite gets 16.
        layerOrder = numLine * 2 - (int)lineIndex + 1;
        imageRender.sortingOrder = layerOrder + 1;
        GoToState(fallState, posTarget);
    }
}
