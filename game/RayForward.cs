/*
 * Casts a ray every frame from this object along world +X, up to 100 units.
 */
using UnityEngine;
[System.Serializable]
public class RayForward : MonoBehaviour {

	public RayForward () {
	}

	public virtual void Start () {
	}

	public virtual void Update () {
		OnForwardRay ();
	}

	public virtual void OnForwardRay () {
		RaycastHit hit;
		if (Physics.Raycast (transform.position, Vector3.right, out hit, 100f)) {
			Collider col = hit.collider;
		}
	}
}
