/*
 * Fires copies of projectile from this object's position and facing, limited by reloadTime and
 * ammoCount, with a shot sound and no collision against a chosen parent.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Tennis_Ball_Launcher:MonoBehaviour
{
	public Rigidbody projectile;
	public float initialSpeed = 20.0f;
	public float reloadTime = 0.5f;
	public int ammoCount = 20;
	float lastShot = -10.0f;
	public GameObject parentObj_not_collider;
	public AudioClip SoundShoot;
	
	public virtual  void Fire ()
	{
		// lastShot starts at -10, so the first call fires at once; later calls wait reloadTime
		// seconds.
		if (Time.time > reloadTime + lastShot) {
			if (ammoCount > 0) {
				GetComponent<AudioSource>().clip = SoundShoot;
				GetComponent<AudioSource>().volume = 2.0f;
				GetComponent<AudioSource>().Play();
				
				Rigidbody pRigidBodyHid = Instantiate(projectile, transform.position, transform.rotation);
				pRigidBodyHid.velocity = transform.TransformDirection(new Vector3(0, 0, initialSpeed));
				if (parentObj_not_collider.GetComponent<Collider>() != null) {
					Physics.IgnoreCollision(pRigidBodyHid.GetComponent<Collider>(), parentObj_not_collider.GetComponent<Collider>());
				}
				
				lastShot = Time.time;
				ammoCount -= 1;
			}
		}
	}
}
