using UnityEngine;
using Spine.Unity;

public class DataPositionHider : MonoBehaviour {
	/// <summary>
	/// The hide trans.
	/// </summary>
	public Transform pos;

	/// <summary>
	/// The isHolded.
	/// </summary>
	public bool isHolded;

	/// <summary>
	/// The id.
	/// </summary>
	public int id;

	/// <summary>
	/// The render.
	/// </summary>
	public Renderer render;

	/// <summary>
	/// These are empty hooks that subclasses override to animate opening and closing.
	/// </summary>
	public virtual void OnOpen() {

	}

	public virtual void OnClose() {

	}
}
