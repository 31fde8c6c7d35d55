/*
 * When the object starts, it chooses one of three explosion clips at random, assigns it to the
 * AudioSource and plays it once.
 */
using UnityEngine;
[System.Serializable]
public class Random_sound : MonoBehaviour {
	private int pRandomSound;
	public AudioClip Explosive1;
	public AudioClip Explosive2;
	public AudioClip Explosive3;

	public Random_sound () {
	}

	public virtual void  Start () {
		// The integer overload excludes 4, so the result is 1, 2 or 3, and each value matches one
		// branch.
		pRandomSound = Random.Range (1, 4);
		if (pRandomSound == 1) {
			GetComponent<AudioSource>().clip = Explosive1;
		} else  if (pRandomSound == 2) {
			GetComponent<AudioSource>().clip = Explosive2;
		} else  if (pRandomSound == 3) {
			GetComponent<AudioSource>().clip = Explosive3;
		}
		
		GetComponent<AudioSource>().Play();
	}

	public virtual void  Update () {
	}
}
