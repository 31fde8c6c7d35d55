/*
 * Spins and lifts any object named Drone on each physics step while it stays inside this trigger.
 */
using UnityEngine;

[System.Serializable] 
public class tornado_collider : MonoBehaviour
{	
	
	
	void Start () {}
	void Update () {}
		
	
void OnTriggerStay (Collider col)
	{
if(col.name == "Drone")
{
		GameObject player = col.gameObject;
	    // The torque uses the drone's local axes; the force uses world axes.
	    player.GetComponent<Rigidbody>().AddRelativeTorque(Vector3.up * -1);
        player.GetComponent<Rigidbody>().AddForce(Vector3.up*5);
}
	}
void OnTriggerExit (Collider col)
	{
		
	}
		
}
