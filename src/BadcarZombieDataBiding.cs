using UnityEngine;
using Spine.Unity;
using DG.Tweening;

/// <summary>
/// Maps state flags to Spine animations on track 0. Each setter that starts an animation replaces
/// whatever is playing on that track.
/// </summary>
public class BadcarZombieDataBiding : MonoBehaviour {

	/// <summary>
	/// Animation idle name.
	/// </summary>
	[SerializeField] string animationIdle = string.Empty;

	/// <summary>
	/// Animation attack name.
	/// </summary>
	[SerializeField] string animationAttack = string.Empty;

	/// <summary>
	/// Animation move name.
	/// </summary>
	[SerializeField] string animationMove = string.Empty;

	/// <summary>
	/// Animation die name.
	/// </summary>
	[SerializeField] string animationDie = string.Empty;

	/// <summary>
	/// Animation light name.
	/// </summary>
	[SerializeField] string animationLight = string.Empty;

	private bool idle;
	private bool move;
	private bool attack;
	private bool die;
	private bool lightEnemy;

	/// <summary>
	/// The Spine animation.
	/// </summary>
	public SkeletonAnimation anim;

	/// <summary>
	/// Determines if enemy is idle
	/// </summary>
	/// <value><c>true</c> if idle; otherwise, <c>false</c>.</value>
	public bool Idle {
		get { 
			return idle;
		}
		// Setting false only clears the flag. The current animation keeps playing until another
		// setter replaces it.
		set {
			idle = value;
			if (idle) {
				anim.state.SetAnimation(0, animationIdle, true);
			}
		}
	}

	/// <summary>
	/// Determines if enemy is move
	/// </summary>
	/// <value><c>true</c> if move; otherwise, <c>false</c>.</value>
	public bool Move {
		get {
			return move;
		}
		set {
			move = value;
			if (move) {
				anim.state.SetAnimation(0, animationMove, true);
			}
		}
	}

	/// <summary>
	/// Determines if enemy is attack
	/// </summary>
	/// <value><c>true</c> if attack; otherwise, <c>false</c>.</value>
	public bool Attack {
		get {
			return attack;
		}
		// Attack plays once. Setting it false falls back to the looping idle animation.
		set {
			attack = value;
			if (attack) {
				anim.state.SetAnimation(0, animationAttack, false);
			} else {
				anim.state.SetAnimation(0, animationIdle, true);
			}
		}
	}

	/// <summary>
	/// Determines if enemy is die
	/// </summary>
	/// <value><c>true</c> if die; otherwise, <c>false</c>.</value>
	public bool Die {
		get { 
			return die;
		}
		set {
			die = value;

			// Die plays without looping, so it holds on its last frame.
			if (die) {
				anim.state.SetAnimation(0, animationDie, false);
			}
		}
	}

	/// <summary>
	/// Determines if enemy is light
	/// </summary>
	/// <value><c>true</c> if light; otherwise, <c>false</c>.</value>
	public bool Light {
		get { 
			return lightEnemy;
		}
		set {
			lightEnemy = value;
			if (lightEnemy) {
				anim.state.SetAnimation(0, animationLight, true);
			}
		}
	}

	/// <summary>
	/// Setups ref to anim.
	/// </summary>
	/// <param name="anim_">Animation.</param>
	public void SetupAnim(SkeletonAnimation anim_) {
		anim = anim_;
	}
}
