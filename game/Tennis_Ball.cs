/*
 * Removes a ball after it hits something: stops any child particle emitter, waits a few seconds,
 * then detaches the children and destroys the ball.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
[RequireComponent(typeof(Rigidbody))]
public class Tennis_Ball : MonoBehaviour
{
	public GameObject explosion;
	public float timeOut = 3;
	private Vector2 pTempPosStart = new Vector2 (0.0f, 0.0f);
	private bool pActiveAcceler = true;
	public bool ifControll = false;
	public ParticleSystem ParticlBengal;

	public virtual  void Start ()
	{
		Invoke ("Kill", timeOut);
	}
	
	public virtual  void OnCollisionEnter (Collision collision)
	{
		StartCoroutine(Kill());
	}
	
	public virtual  IEnumerator Kill ()
	{
		ParticleEmitter emitter = GetComponentInChildren<ParticleEmitter>();
		if (emitter) {
			emitter.emit = false;
		}
		// Random.Range on floats returns 0 to 1, so the wait lies between 3 and 4 seconds.
		yield return new WaitForSeconds(3 + UnityEngine.Random.Range(0f, 1f));
		// Detaching first keeps child effects in the scene after the ball is gone.
		transform.DetachChildren ();
		Destroy(gameObject);
	}
	
	public virtual  void FixedUpdate ()
	{
	}
}
