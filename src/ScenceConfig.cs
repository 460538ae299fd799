/*
 * Scene singleton holding placement transforms and lists of hider and drainer slots. Start moves
 * the monster spawn point to the minY of layer record 1. GetPosHider and GetPosDrainer return a
 * random slot whose isHolded is false, or null when every slot is held.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
public class ScenceConfig : SingletonMono<ScenceConfig>
{

    public Transform posPlayer;
    public Transform posInitMonster;
    public Transform posEnterZone;
    public Transform posBunker;
    public Transform posAerogun;
    public Transform posBarbedFence;
    public Transform posSuperGlue;
    public Transform posSensorBomb;
    public Transform posDefenceUp;
    public Transform posDefenceDown;
    public List<DataPositionHider> lsPosHiders;
    public List<DataPositionHider> lsPosDrainers;
    public List<Transform> listManholes;
    void Start() 
    {
        ConfigLayerRecord layerRecord = ConfigManager.configLayer.GetRecord(1);
        posInitMonster.position = new Vector3(posInitMonster.position.x, layerRecord.minY);
    }

    public DataPositionHider GetPosHider()
    {
        return Get(lsPosHiders);
    }
    public DataPositionHider GetPosDrainer()
    {
        return Get(lsPosDrainers);
    }
    DataPositionHider Get(List<DataPositionHider> lsPos)
    {
        // Free slots are gathered first so the pick is uniform among them; e.g. 3 free of 5 gives
        // each a one-in-three chance.
        List<DataPositionHider> freePositions = new List<DataPositionHider>();
        foreach(var item in lsPos)
        {
            if(!item.isHolded)
            {
                freePositions.Add(item);
            }
        }
        if(freePositions.Count > 0)
            return freePositions[Random.Range(0, freePositions.Count)];
        return null;
    }

}
