/*
 * Plays a sound when another collider stays inside this trigger, unless that collider has one of
 * three excluded names. The particle system starts paused with emission switched off.
 */
using UnityEngine;
[System.Serializable]
public class Prop_fx_contact_physics : MonoBehaviour {
	public ParticleSystem pParticleFx_Collision_Plants;
	public GameObject Root_Obj;
	public AudioClip Audio_plants;

	public Prop_fx_contact_physics () {
	}

	public virtual void Start () {
		// Pausing and disabling emission keeps the collision particles from showing until
		// something turns them back on.
		pParticleFx_Collision_Plants.Pause ();
		pParticleFx_Collision_Plants.enableEmission = false;
	}

	public virtual void  Update () {
	}

	public virtual void  OnTriggerStay (Collider other) {
		if ((other.name == "Cat_palm2") ||
		    (other.name == "Tree_Derevo") ||
		    (other.name == "Tree_Palm"))
		{
			return;
		}
		// The check stops the clip from restarting on every physics step while the contact lasts.
		if (!GetComponent<AudioSource>().isPlaying)
			GetComponent<AudioSource>().Play ();
	}

}
