/*
 * Hiding spot whose cover swings to 70° over one second and drops to sorting order -10 on open; on
 * close it swings back to 0° at order -5.
 */
using UnityEngine;
using DG.Tweening;

public class CoverPositionHider : DataPositionHider {

	/// <summary>
	/// The cover trans.
	/// </summary>
	public Transform coverTrans;

	public override void OnOpen ()
	{
		render.sortingOrder = -10;
		coverTrans.DORotate (new Vector3(0, 0, 70), 1f);

		base.OnOpen ();
	}

	public override void OnClose ()
	{
		render.sortingOrder = -5;
		coverTrans.DORotate (new Vector3(0, 0, 0), 1f);
		base.OnClose ();
	}
}
