/*
 * A projectile that spawns an explosion where it first makes contact and then destroys itself. If
 * it hits nothing, it is destroyed after timeOut seconds.
 */
using UnityEngine;
[RequireComponent(typeof(Rigidbody))]
[System.Serializable]
public class Rocket1 : MonoBehaviour {
	public GameObject explosion;
	public float timeOut = 3f;

	public Rocket1 () {
	}

	public virtual void  Start () {
		Invoke("Kill", timeOut);
	}
	
	public virtual void  OnCollisionEnter (Collision collision) {
		ContactPoint contact = collision.contacts[0];
		// Turns the explosion so its up axis lines up with the surface normal at the first contact
		// point.
		Quaternion rot = Quaternion.FromToRotation(Vector3.up, contact.normal);
		Object.Instantiate(explosion, contact.point, rot);
		Kill();
	}
	
	public virtual void  Kill () {
		ParticleEmitter emitter = GetComponentInChildren<ParticleEmitter>();
		if (emitter)
			emitter.emit = false;
		// Detached children are not destroyed with the rocket, so they can finish playing.
		transform.DetachChildren();
		Destroy(gameObject);
	}
}
