/*
 * Plays a swoosh clip when another collider not tagged action stays in this trigger and the drone
 * moves faster than 30. The clip, its pitch and its volume vary, and a new start is blocked for
 * half a second.
 */
using UnityEngine;
using System.Collections;

[System.Serializable] 
public class test_dist : MonoBehaviour
{
	public GameObject DroneObj;
	bool ifContact;
	Collider ContactedObj;  
	
	public AudioClip pSounSwoof_a;
	public AudioClip pSounSwoof_b;
	
	void Start () {}
	void Update () {}

	void OnTriggerStay(Collider other)
	{
		// The same collider twice in a row is ignored, so a repeat needs a different object;
		// ifContact is set before the coroutine first yields.
		if(other.GetComponent<Collider>() != ContactedObj && ifContact == false && other.GetComponent<Collider>().tag != "action" ){
			ContactedObj = other.GetComponent<Collider>();
			StartCoroutine(triggereDeley());
		}
	}
	
	public IEnumerator triggereDeley(){
		Drone_controle player = DroneObj.GetComponent<Drone_controle>();
		
		if(player.pSpeedReal > 30 & player.pDead == false){
			// The int overload excludes the max, so 0 and 1 are equally likely.
			int pRandSound = Random.Range(0,2);
			if(pRandSound == 1){
				this.GetComponent<AudioSource>().clip = pSounSwoof_a;
				// Pitch and volume rise with speed; for example, at speed 50 clip a gets pitch 0.6
				// and volume 0.7.
				this.GetComponent<AudioSource>().pitch = 0.2f + player.pSpeedReal / 125;
			}else{
				this.GetComponent<AudioSource>().clip = pSounSwoof_b;
				this.GetComponent<AudioSource>().pitch = 0.5f + player.pSpeedReal / 125;
			}
			
			this.GetComponent<AudioSource>().volume = 0.2f + player.pSpeedReal/100;
			this.GetComponent<AudioSource>().Play();
			DroneObj.SendMessage("ApplyCameraFX2");
		}
		ifContact = true;
		yield return new WaitForSeconds(0.5f);
		ifContact = false;
	}
		
}
