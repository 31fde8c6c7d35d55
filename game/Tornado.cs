/*
 * Each physics step turns this body toward target, pushes it gently forward, and places objTornado
 * two units below it and objCylindr on it.
 */
using UnityEngine;


[System.Serializable]
public class Tornado:MonoBehaviour
{
	public Transform target;
	public Transform objTornado;
	public Transform objCylindr;
	
	public virtual  void Start ()
	{
	}
	
	public virtual  void FixedUpdate ()
	{
		transform.LookAt (target);
		GetComponent<Rigidbody>().AddRelativeForce (Vector3.forward * 0.05f);
		
			objTornado.position = new Vector3(
				transform.position.x,
				transform.position.y - 2,
				transform.position.z
			);
		
		
		objCylindr.position = transform.position;
	}
}
