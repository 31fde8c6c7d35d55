/*
 * Each frame eases the object's local rotation toward the stabRot Euler angles at smooth times the
 * frame time, keeping the current local Y angle while firing.
 */
using UnityEngine;

[System.Serializable] 
public class Stabilizate : MonoBehaviour
{
	public Vector3 stabRot;
	public Fire fireSc;
	public bool f;
	public float smooth = 2.0F;
	
	void Start ()
	{
		
	}
	
	void Update ()
	{
		
		// f keeps its last value when fireSc is unassigned, so it can then be set directly in the
		// inspector.
		if(fireSc != null)
		f = fireSc.fire;
		
			if (!f) 
			{
				if (transform.localRotation != Quaternion.Euler(stabRot))
					transform.localRotation = Quaternion.Slerp(transform.localRotation, Quaternion.Euler(stabRot), Time.deltaTime * smooth);
			}
			else if (transform.localRotation != Quaternion.Euler(stabRot.x, transform.localEulerAngles.y, stabRot.z))
				transform.localRotation = Quaternion.Slerp(transform.localRotation, Quaternion.Euler(stabRot.x, transform.localEulerAngles.y, stabRot.z), Time.deltaTime * smooth);   
	}
		
}
