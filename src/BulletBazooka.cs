/*
 * Flies a homing rocket for the bazooka. Setup stores the target and weapon and picks one of three
 * turning patterns. Each physics step then sets the angular velocity from that pattern and pushes
 * the body forward along its heading. When the rocket gets within 1.5 units of the target, or has
 * flown for 3 seconds, it has the weapon's algorithm gather nearby enemies, damages each one,
 * spawns a pooled impact effect and deactivates itself.
 */
using UnityEngine;

public class BulletBazooka : MonoBehaviour {

	private float timer;
	public float rotatingSpeed = 100;
	public float speed = 10;

	private Vector3 target;
	private WeaponBehaviourBazooka weapon;

	private Rigidbody2D rigidBody;
	private LayerMask mask = 768;

	/// <summary>
	/// Picks the turning pattern FixedUpdate uses. Setup draws 1, 2 or 3, since the int form of
	/// Random.Range excludes its upper bound.
	/// </summary>
	private int flightPath;
	/// <summary>
	/// Must run before the first FixedUpdate, because the rigidbody and weapon are read there.
	/// Resetting the timer and pattern here lets a pooled rocket start a fresh flight.
	/// </summary>
	public void Setup(Vector3 _target, WeaponBehaviourBazooka _weapon)
	{
		SetParent (_weapon);
		target = _target;
		rigidBody = GetComponent<Rigidbody2D> ();
		timer = 0;
		flightPath = Random.Range (1, 4);
	}
	private void FixedUpdate()
	{
		timer += Time.deltaTime;
		var fromTarget = (Vector2)transform.position - (Vector2)target;
		fromTarget.Normalize ();
		// Signed sine of the angle between the target-to-rocket vector and the heading, in -1..1.
		// With heading (1,0) and the target straight above, fromTarget is (0,-1) and z is 1, so a
		// positive angular velocity turns the rocket counterclockwise toward the target. It falls
		// to 0 once the rocket points at the target.
		var value = Vector3.Cross (fromTarget, transform.right).z;
		switch (flightPath) {
		case 1:
			Line1 (value);
			break;
		case 2:
			Line2 (value);
			break;
		case 3:
			Line3 (value);
			break;
		default:
			Line1 (value);
			break;
		}


		// Speed is constant and only the heading changes, so the turning pattern alone shapes the
		// path.
		rigidBody.velocity = transform.right * speed;

		// if the object is too close to the target object, apply hit on enemy effect 
			if (Vector3.Distance (transform.position, target) <= 1.5f) 
			{
		weapon.ialgorithm.DetectEnemies (transform.position);
		foreach (Collider2D col in weapon.lsObjectOnDamageInBigArea)
		{
            col.GetComponent<EnemyOnDamage>().ApplyDamage(weapon.currentDamage, false, DamageType.Normal);
        }
            
                var fx =weapon.poolBullet.Spawn (weapon.gunImpactPrefab);
			fx.transform.position = transform.position;
			weapon.poolBullet.Despawn (fx, 1f); // add effect to pool

                SingletonMono<IngameUi>.instance.CheckMultiKill(); // update kill count

                gameObject.SetActive (false); // clear current object
			
		}
			else 
				if (timer>=3f) // if bullet flying too long, also it will add damage to near objects
				{
				weapon.ialgorithm.DetectEnemies (transform.position);
				foreach (Collider2D col in weapon.lsObjectOnDamageInBigArea)
				{
                    col.GetComponent<EnemyOnDamage>().ApplyDamage(weapon.currentDamage, false, DamageType.Normal);
                }
                
                var fx = weapon.poolBullet.Spawn (weapon.gunImpactPrefab);
				fx.transform.position = transform.position;
				weapon.poolBullet.Despawn (fx, 0.5f);
                    SingletonMono<IngameUi>.instance.CheckMultiKill();
                gameObject.SetActive (false);

			}
	}
		
	public void SetParent(WeaponBehaviourBazooka _weapon)
	{
		weapon = _weapon;
	}

	void OnTriggerEnter2D(Collider2D other)
	{
	}

	/// <summary>
	/// Gentle homing until a start between 0.1 and 0.5 s, then a fixed spin of 500 to 600 degrees
	/// per second, then stronger homing. The bounds are drawn again on every call, and the last if
	/// wins, so from 0.85 s on it always homes at 300 times value.
	/// </summary>
	private void Line1(float value){
		float spinStart = Random.Range (0.1f, 0.5f);
		if (timer < spinStart) {
			rigidBody.angularVelocity = 100 * value;
		}
		float spinEnd = Random.Range (0.75f, 1.15f);
		float spinSpeed = Random.Range (500f, 600f);
		if (spinStart <= timer && timer <= spinEnd) {
			rigidBody.angularVelocity = spinSpeed;
		}
		if (timer > 0.85f) {
			rigidBody.angularVelocity = 300 * value;
		}
	}
	/// <summary>
	/// Kicks at 1000 degrees per second for 0.1 s, flies straight until a random point between 0.3
	/// and 0.6 s, kicks back the other way for 0.1 s, then homes. Where ranges meet, such as at 0.1
	/// s, the later branch wins.
	/// </summary>
	private void Line2(float value){
		if (timer <= 0.1f)
		{
			rigidBody.angularVelocity = 0+1000;
		}
		float turnBackStart = Random.Range (0.3f, 0.6f);
		if (0.1f <= timer && timer <= turnBackStart) {
			rigidBody.angularVelocity = 0f;
		}
		if (turnBackStart <= timer && timer <= turnBackStart+0.1f) {
			rigidBody.angularVelocity = 0-1000;
		}
		if ( turnBackStart+0.1f < timer) {
			rigidBody.angularVelocity = 300*value;
		}
	}
	/// <summary>
	/// Fixed schedule: kick, fly straight, counter-kick, weak homing until 0.7 s, an 800 degree per
	/// second spin until 1 s, then homing at 300 times value.
	/// </summary>
	private void Line3(float value){
		if (timer <= 0.1f)
		{
			rigidBody.angularVelocity = 0+1000;
		}
		if (0.1f <= timer && timer <= 0.3f) {
			rigidBody.angularVelocity = 0f;
		}
		if (0.3f <= timer && timer <= 0.4f) {
			rigidBody.angularVelocity = 0-1000;
		}
		if (0.4f < timer && timer <= 0.7f) {
			rigidBody.angularVelocity = 100*value;
		}
		if (timer > 0.7f && timer < 1f) {
			rigidBody.angularVelocity = 800;
		}
		if (timer>=1f){
			rigidBody.angularVelocity = 300 * value;
		}
	}

}
