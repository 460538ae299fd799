/*
 * State machine for one thrown hive, moving from the throw state to the explode state.
 */
using UnityEngine;
using System.Collections.Generic;


public class BeeHiveController : FSMSystem
{
    [System.NonSerialized]
    public BeeHiveBehaviour beeHiveItem;

    public Transform explosiveImpact, throwObject;
	public ExplosionBeeExplodeState explodeState;
    public ExplosionBeeThrowState throwState;



    void Awake()
    {
        AddState(throwState); throwState.parent = this;
		AddState(explodeState); explodeState.parent = this;
	}

    public void SetParent(BeeHiveBehaviour _beeHiveItem)
    {
        beeHiveItem = _beeHiveItem;
    }
  
    public void Setup(Vector3 _posTarget)
    {
        // While the throw starts, the weapon's area lists are reset and the big one is filled with
        // every collider within radiusEffect of the target, and the bees later choose from it. The
        // list lives on the weapon, so each new throw overwrites the previous one.
        GoToState(throwState, _posTarget);
        beeHiveItem.lsObjectOnDamageInBigArea.Clear();
        beeHiveItem.lsObjectOnDamageInSmallArea.Clear();
        Collider2D[] hitCollider = Physics2D.OverlapCircleAll(new Vector2(_posTarget.x, _posTarget.y), beeHiveItem.radiusEffect);
        beeHiveItem.lsObjectOnDamageInBigArea.AddRange(hitCollider);
    }
}
