/*
 * Maps state flags onto Spine animations: setting a flag to true starts its clip on track 0,
 * replacing whatever was playing there; idle, move and light loop, while attack and die play once.
 * SetupAnim must supply the SkeletonAnimation before any setter runs.
 */
using UnityEngine;
using Spine.Unity;

public class MovingEyeDataBiding : MonoBehaviour {

	bool idle;
	bool move;
	bool attack;
	bool die;
	bool lightEnemy;

	[SerializeField]
	string animationIdle = string.Empty;	
	[SerializeField]
	string animationAttack = string.Empty;	
	[SerializeField]
	string animationMove = string.Empty;	
	[SerializeField]
	string animationDie = string.Empty;	
	[SerializeField]
	string animationLight = string.Empty;

	public SkeletonAnimation anim;

	public bool Idle {
		get {
			return idle;
		}
		set {
			idle = value;

			if (idle) {
				anim.state.SetAnimation (0, animationIdle, true);
			}
		}
	}

	public bool Move {
		get {
			return move;
		}
		set {
			move = value;

			if (move) {
				anim.state.SetAnimation (0, animationMove, true);
			}
		}
	}

	public bool Attack {
		get {
			return attack;
		}
		set {
			attack = value;

			if (attack) {
				anim.state.SetAnimation (0, animationAttack, false);
			} else {
				anim.state.SetAnimation (0, animationIdle, true);
			}
		}
	}

	public bool Die {
		get {
			return die;
		}
		set {
			die = value;

			if (die) {
				anim.state.SetAnimation (0, animationDie, false);
			}
		}
	}

	public bool Light {
		get {
			return lightEnemy;
		}
		set {
			lightEnemy = value;

			if (lightEnemy) {
				anim.state.SetAnimation (0, animationLight, true);
			}
		}
	}

	public void SetupAnim(SkeletonAnimation anim_) {
		anim = anim_;
	}
}
