/*
 * Maps the drone's boolean state flags onto Spine animations: each setter stores its flag and,
 * when the flag becomes true, replaces whatever plays on track 0 with the clip named in the
 * inspector. Idle, move and light loop; attack and die play once.
 */
using UnityEngine;
using Spine;
using Spine.Unity;

public class DroneEDataBiding : MonoBehaviour{
	private bool idle;
	private bool move;
	private bool attack;
	private bool die;
	private bool lightEnemy;
	[SerializeField]
	private string animationIdle = string.Empty;
	[SerializeField]
	private string animationAttack = string.Empty;
	[SerializeField]
	private string animationMove = string.Empty;
	[SerializeField]
	private string animationDie = string.Empty;
	[SerializeField]
	private string animationLight = string.Empty;
	public SkeletonAnimation anim;

	public bool Idle {
		get {
			return this.idle;
		}
		set {
			idle = value;
			if(idle)
				anim.state.SetAnimation(0,animationIdle,true);
		}
	}

	public bool Move {
		get {
			return this.move;
		}
		set {
			move = value;
			if(move)
				anim.state.SetAnimation(0,animationMove,true);
		}
	}

	public bool Attack {
		get {
			return this.attack;
		}
		set {
			// Clearing the attack flag drops back to the looping idle clip; the other setters
			// change nothing visible when set false.
			attack = value;
			if(attack)
				anim.state.SetAnimation(0,animationAttack,false);
			else
				anim.state.SetAnimation(0,animationIdle,true);
		}
	}

	public bool Die {
		get {
			return this.die;
		}
		set {
			die = value;
			if(die)
				anim.state.SetAnimation(0,animationDie,false);
		}
	}

	public bool Light {
		get {
			return this.lightEnemy;
		}
		set {
			lightEnemy = value;
			if(lightEnemy)
				anim.state.SetAnimation(0,animationLight,true);
		}
	}

	public void SetupAnim(SkeletonAnimation anim_){
		anim = anim_;
	}
}
