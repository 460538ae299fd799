/*
 * Base gun driven by input and time each frame. OnFire stores the aim point and trigger state.
 * Update then runs the laser or particle effects, stops them when the trigger is up or a reload
 * runs, fires whenever fireTimer reaches fillRate with rounds loaded, starts reloads through
 * CheckReload, and lets currentAccuracy recover. Subclasses supply the shot in FireBulletHandle,
 * the magazine refill in ReloadHandle and the reload sound, while WeaponController fills the
 * NonSerialized stats.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;

public abstract class WeaponBehaviour : MonoBehaviour
{
	[Header("Particle Shoot")]
	public bool useParticle;

	public ParticleSystem particleShoot;

	[Space(10f)]
	[Header("Laser")]
	public bool useLaser;

	[NonSerialized]
	public LineRenderer lineRenderer;

	[Space(10f)]
	[Header("Sound")]
	public AudioSource shootSource;

	public AudioSource reloadSource;

	[Header("Prefab")]
	public Transform prefabProjectile;

	public Transform gunImpactPrefab;

	[NonSerialized]
	[Header("Information")]
	public Vector3 posSpawnBullet;

	protected Vector3 posTarget;

	[NonSerialized]
	public SpawnPool poolBullet;

	public bool isFire;

	private float offset;

	public float accuracy = 80f;

	public float accuracyDropPerShot = 1f;

	public float accuracyRecoverRate = 0.3f;

	public float accuracyViewportDrop = 0.1f;

	private ConfigLayerRecord configLayer;

	private int maxIndex;

	private float minY;

	private float maxY;

	public ClipBulletControl clipBullet;

	public bool isReloading;

	private Vector3 currentPosition;

	private bool isIdling;

	public float fireTimer;

	[NonSerialized]
	public int weaponID;

	[NonSerialized]
	public float critRate;

	[NonSerialized]
	public int bulletsInMagazine;

	[NonSerialized]
	public int currentDamage;

	[NonSerialized]
	public int currentDamageEffect;

	[NonSerialized]
	public int clipSize;

	[NonSerialized]
	public int totalBullets;

	[NonSerialized]
	public string weaponName;

	[NonSerialized]
	public float fillRate;

	[NonSerialized]
	public float timeReload;

	[NonSerialized]
	public float bulletSpeed;

	[NonSerialized]
	public float radiusEffect;

	[NonSerialized]
	public float timeEffect;

	[NonSerialized]
	public float hitTime;

	public float currentAccuracy;

	[NonSerialized]
	public ButtonChangeGun weaponButton;

	public List<Collider2D> lsObjectOnDamageInBigArea;

	public List<Collider2D> lsObjectOnDamageInSmallArea;

	public IAlgorithmWeapon ialgorithm;

	public string nameHeadGun;

	public string nameImagegun;

	public string nameShootAnim;

	public string nameReloadAnim;

	public string nameIdleAnim;

	[NonSerialized]
	public bool canReload;

	[NonSerialized]
	public bool isDelayReloading;

	[NonSerialized]
	public bool isDelayShooting;

	[NonSerialized]
	public bool addBullet;

	[Space(10f)]
	public Renderer render;

	public void OnFire(Vector3 pos, bool isFire_)
	{
		posTarget = pos;
		isFire = isFire_;
	}

	public void SetGoAlgorithm(IAlgorithmWeapon ialgorithm)
	{
		this.ialgorithm = ialgorithm;
	}

	private void Start()
	{
		clipBullet.weaponBehaviour = this;
		isReloading = false;
		lsObjectOnDamageInBigArea = new List<Collider2D>();
		lsObjectOnDamageInSmallArea = new List<Collider2D>();
		StartWeapon();
		// Layer record 1 defines evenly spaced lanes: with numberLine 6, minY -3 and distanceLine
		// 1, maxIndex is 5 and maxY is 2; the shooters use these to set draw order from the
		// target's height.
		configLayer = ConfigManager.configLayer.GetRecord(1);
		maxIndex = configLayer.numberLine - 1;
		minY = configLayer.minY;
		maxY = configLayer.minY + configLayer.distanceLine * maxIndex;
	}

	private void Update()
	{
		if (isFire)
		{
			// offset falls by the elapsed time while firing and becomes the laser texture scroll;
			// it resets to 0 when the trigger is released or a reload begins.
			offset -= Time.deltaTime;
			if (useLaser)
			{
				ShootLaser(offset);
			}
		}
		if (isFire && useParticle)
		{
			ShootParticle();
		}
		if (!isFire || isReloading)
		{
			offset = 0f;
			if (useLaser)
			{
				shootSource.Stop();
				if (lineRenderer.enabled)
				{
					lineRenderer.enabled = false;
					gunImpactPrefab.gameObject.SetActive(false);
				}
			}
			if (useParticle)
			{
				shootSource.Stop();
				if (particleShoot.emission.enabled)
				{
					particleShoot.Stop();
					ParticleSystem.EmissionModule emission = particleShoot.emission;
					emission.enabled = false;
				}
			}
		}
		// Aim points at x -3.8 or further left cancel firing before Fire is reached, and it stays
		// off until OnFire sets the trigger again.
		if (PlayerControl.instance.targetAimPos.x <= -3.8f)
		{
			isFire = false;
		}
		if (isFire)
		{
			Fire();
		}
		// fireTimer grows every frame, even when not firing, so the first shot after a pause goes
		// out at once.
		fireTimer += Time.deltaTime;
		if (!isReloading)
		{
			CheckReload();
		}
		// Each frame, currentAccuracy moves accuracyRecoverRate * deltaTime of the remaining gap
		// back toward accuracy: at 0.3 and 60 fps that is 0.5% per frame.
		currentAccuracy = Mathf.Lerp(currentAccuracy, accuracy, accuracyRecoverRate * Time.deltaTime);
	}

	private void Fire()
	{
		// fillRate is the minimum number of seconds between shots; a shot also cancels any reload
		// in progress.
		if (fireTimer >= fillRate && bulletsInMagazine > 0)
		{
			isIdling = false;
			fireTimer = 0f;
			PlayerControl.instance.Shoot();
			currentPosition = posTarget;
			FireBulletHandle(currentPosition);
			bulletsInMagazine--;
			clipBullet.UdateBullet();
			currentAccuracy -= accuracyDropPerShot;
			isReloading = false;
			StopCoroutine("Reloading");
		}
	}

	public void CheckReload()
	{
		// While firing, reload only on an empty magazine. When not firing, top up a partly empty
		// magazine if the reserve holds more than is loaded; otherwise, when the total fits in one
		// clip, tell the player to idle once.
		if (isFire)
		{
			if (bulletsInMagazine <= 0)
			{
				Reload();
			}
		}
		else if (bulletsInMagazine < clipSize && totalBullets > bulletsInMagazine)
		{
			Reload();
		}
		else if (totalBullets <= clipSize && !isIdling)
		{
			PlayerControl.instance.OnIdle();
			isIdling = true;
		}
	}

	public void Reload()
	{
		isReloading = true;
		// Stopping first restarts the timer instead of running two reload coroutines.
		StopCoroutine("Reloading");
		StartCoroutine("Reloading");
	}

	private IEnumerator Reloading()
	{
		// Waits 0.2 seconds before the sound and PlayerControl.Reload, then timeReload more
		// seconds before the subclass refills the magazine.
		yield return new WaitForSeconds(0.2f);
		PlayReLoadSound();
		PlayerControl.instance.Reload();
		yield return new WaitForSeconds(timeReload);
		isReloading = false;
		ReloadHandle();
		clipBullet.UdateBullet();
		PlayerControl.instance.OnIdle();
	}

	public virtual void PlayReLoadSound()
	{
	}

	public virtual void StartWeapon()
	{
		if (useLaser)
		{
			lineRenderer = GetComponent<LineRenderer>();
		}
		currentAccuracy = accuracy;
		currentAccuracy = Mathf.Lerp(currentAccuracy, accuracy, accuracyRecoverRate * Time.deltaTime);
	}

	public virtual void FireBulletHandle(Vector3 _currentTargetPosition)
	{
	}

	public virtual void ReloadHandle()
	{
	}

	public virtual void ShootLaser(float offset)
	{
		if (!lineRenderer.enabled)
		{
			lineRenderer.enabled = true;
			gunImpactPrefab.gameObject.SetActive(true);
			shootSource.Play();
		}
		lineRenderer.SetPosition(0, posSpawnBullet);
		lineRenderer.SetPosition(1, new Vector3(posTarget.x, posTarget.y));
		gunImpactPrefab.position = posTarget;
		Vector3 direction = posTarget - posSpawnBullet;
		direction.Normalize();
		gunImpactPrefab.GetComponent<EffectParticlePlay>().Setup(direction);
		float heightAboveMin = posTarget.y - minY;
		float lineIndex = heightAboveMin / configLayer.distanceLine;
		if (posTarget.y > maxY)
		{
			lineIndex = 5f;
		}
		if (posTarget.y < minY)
		{
			lineIndex = 0f;
		}
		// Higher targets draw under lower ones: with maxIndex 5, a target 1.5 lanes above minY
		// gives 10 - 1 + 1 = 10, and one below minY gives 11.
		lineRenderer.sortingOrder = maxIndex * 2 - (int)lineIndex + 1;
		render.material.SetTextureOffset("_MainTex", new Vector2(offset, 0f));
	}

	public virtual void ShootParticle()
	{
		if (!particleShoot.emission.enabled)
		{
			particleShoot.Play();
			shootSource.Play();
			ParticleSystem.EmissionModule emission = particleShoot.emission;
			emission.enabled = true;
		}
		// 57.29578 converts the Atan2 radians to degrees, so the emitter turns about the z axis to
		// face the target.
		float angle = 57.29578f * Mathf.Atan2(posTarget.y - posSpawnBullet.y, posTarget.x - posSpawnBullet.x);
		base.transform.rotation = Quaternion.Euler(new Vector3(base.transform.rotation.x, base.transform.rotation.y, angle));
		base.transform.position = posSpawnBullet;
		float distance = Vector2.Distance(posTarget, posSpawnBullet);
		// Lifetime is distance divided by start speed, so particles die at the target: 8 units at
		// speed 20 last 0.4 seconds.
		float lifetime = distance / particleShoot.main.startSpeedMultiplier;
		ParticleSystem.MainModule main = particleShoot.main;
		main.startLifetime = lifetime;
		float heightAboveMin = posTarget.y - minY;
		float lineIndex = heightAboveMin / configLayer.distanceLine;
		if (posTarget.y > maxY)
		{
			lineIndex = 5f;
		}
		if (posTarget.y < minY)
		{
			lineIndex = 0f;
		}
		render.sortingOrder = maxIndex * 2 - (int)lineIndex + 1;
	}

	public virtual void UpdateBulletDrop(int value)
	{
		// Adds value to the reserve (a negative value subtracts) and pushes the new total to the
		// weapon's button.
		totalBullets += value;
		weaponButton.CurrentBullet = totalBullets;
	}

	public virtual void RemoveAllBullet()
	{
		totalBullets = 0;
		weaponButton.CurrentBullet = totalBullets;
	}
}
