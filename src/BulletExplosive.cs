/*
 * Shows the bullet visual on Start and on every enable, so a reused object starts unexploded;
 * OnExplosive swaps to the explosion and deactivates the object after 0.5 seconds.
 */
using UnityEngine;

public class BulletExplosive : MonoBehaviour
{
	public GameObject goBullet;

	public GameObject goExplosion;

	private void Start()
	{
		goBullet.SetActive(true);
		goExplosion.SetActive(false);
	}

	private void OnEnable()
	{
		goBullet.SetActive(true);
		goExplosion.SetActive(false);
	}

	public void OnExplosive()
	{
		goBullet.SetActive(false);
		goExplosion.SetActive(true);
		Invoke("DisActive", 0.5f);
	}

	private void DisActive()
	{
		base.gameObject.SetActive(false);
	}
}
