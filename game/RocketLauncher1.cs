/*
 * Fires rigidbody projectiles along local forward, limited by a reload delay and a finite ammo
 * count.
 */
using UnityEngine;
[System.Serializable]
public class RocketLauncher1 : MonoBehaviour {
	public Rigidbody projectile;
	public float  initialSpeed = 20f;
	public float  reloadTime = 0.5f;
	public int    ammoCount = 20;
	/// <summary>
	/// Starting at -10 lets the first shot fire right away.
	/// </summary>
	private float lastShot = -10f;

	public virtual void  Fire () {
		// For example, with reloadTime 0.5 and lastShot 2.0, the next shot only fires once
		// Time.time goes above 2.5.
		if (Time.time > reloadTime + lastShot && ammoCount > 0)
		{
			Rigidbody clone = Instantiate(projectile, transform.position, transform.rotation);
			clone.velocity = transform.TransformDirection(new Vector3(0, 0, initialSpeed));
			// Stops the projectile from colliding with the shooter's root collider.
			Physics.IgnoreCollision(clone.GetComponent<Collider>(), transform.root.GetComponent<Collider>());
			lastShot = Time.time;
			ammoCount--;
		}
	}
}
