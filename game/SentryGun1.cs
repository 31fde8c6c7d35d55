/*
 * Turret that finds the Player-tagged object when no target is assigned. Each frame, if the target
 * is within attackRange and in clear line of sight, the turret turns toward it. When the target is
 * less than shootAngleDistance degrees off its forward axis, the turret sends "Fire" to its own
 * object.
 */
using UnityEngine;

public class SentryGun1 : MonoBehaviour {

	public float attackRange = 30;
	public float shootAngleDistance =10;
	public Transform target;
	
	public void Start(){
		if(target == null && GameObject.FindWithTag("Player"))
		target = GameObject.FindWithTag("Player").transform;
	}
	
	public void Update(){
		if(target == null)
		return;
		if(!CanSeeTarget())
		return;
		
		var targetP = target.position;
		var targetRotation = Quaternion.LookRotation(targetP - transform.position, Vector3.up);
		transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime * 2.0f);
		
		var fwd = transform.TransformDirection(Vector3.forward);
	
		var targetDir = target.position - transform.position;
		
		if(Vector3.Angle(fwd, targetDir) < shootAngleDistance){
		SendMessage("Fire");
		}
	}
	
	public bool CanSeeTarget(){
		if(Vector3.Distance(transform.position, target.position) > attackRange)
		return false;
		
		RaycastHit hit;
		
		// Visible only when the first thing the line cast hits is the target itself; a cast that
		// hits nothing counts as not visible.
		if (Physics.Linecast(transform.position, target.position, out hit))
		{
				return hit.transform == target;
		}
		else
		{
		return false;}
	}
}
