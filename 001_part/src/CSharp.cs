using UnityEngine;
using System.Collections;

[System.Serializable]
public class InstantDeathCollider : MonoBehaviour{
	
	public void  OnTriggerEnter ( Collider   col){
		// Try to find and damage a player
		Drone_controle player = col.GetComponent<Drone_controle>();
		if( player )
			player.ApplyDamage(10000.0f);
			
		// Otherwise try to find any rigidbody and destroy it
		else if(col.GetComponent<Rigidbody>())
			Destroy(col.GetComponent<Rigidbody>().gameObject);
			
		// Just destroy the gameobject if we still haven't found anything!
		else
			Destroy(col.gameObject);
	}
	/// <summary>
	/// Unity calls Reset in the editor; the collider must be a trigger for OnTriggerEnter to fire.
	/// </summary>
	public virtual void  Reset (){
		
		// Add a box collider if it doesn't find one
		if(GetComponent<Collider>() == null)
			gameObject.AddComponent(typeof(BoxCollider));
		// Set to trigger
		GetComponent<Collider>().isTrigger = true;
	}
}
[System.Serializable]
public class InstantDeathCollider1 : MonoBehaviour{
	
	public void  OnTriggerEnter ( Collider   col){
		// Try to find and damage a player
		Drone_controle player = col.GetComponent<Drone_controle>();
		if( player )
			player.ApplyDamage(10000.0f);
			
		// Otherwise try to find any rigidbody and destroy it
		else if(col.GetComponent<Rigidbody>())
			Destroy(col.GetComponent<Rigidbody>().gameObject);
			
		// Just destroy the gameobject if we still haven't found anything!
		else
			Destroy(col.gameObject);
	}
	public virtual void  Reset (){
		
		// Add a box collider if it doesn't find one
		if(GetComponent<Collider>() == null)
			gameObject.AddComponent(typeof(BoxCollider));
		// Set to trigger
		GetComponent<Collider>().isTrigger = true;
	}
}
[System.Serializable]
public class Lampochki : MonoBehaviour{
	public GameObject FL_lampa;
	public GameObject FR_lampa;
	public GameObject RL_lampa;
	public GameObject RR_lampa;
	public GameObject lampa_Corp;
	private float pTimer;
	private bool ifAnim;
	private float pDelta;
	private bool pComplAnim;
	
	public Lampochki (){
		pComplAnim=true;
	}
	
	public virtual void  Start (){
		StartCoroutine(AnimLampochki(1));
		
	}
	
	
	public virtual IEnumerator  AnimLampochki ( float Delta  ){
		// Skips the call while a run is active, so runs never overlap; the constructor starts it
		// as true.
		if(pComplAnim){
		pDelta=Delta;
		ifAnim=true;
		pComplAnim=false;
		yield return new WaitForSeconds(3.0f);
		ifAnim=false;
		// Ends lit even if the blink was cut off mid-dark.
		lampa_Corp.SetActive(true);
		pComplAnim=true;
		}
	}
	
	
	public virtual void  Update (){
		
		if(ifAnim){
		pTimer +=Time.deltaTime;
		// With Delta 1 the light goes dark only while pTimer is between 0.5 and 0.55 seconds, then
		// comes back on and the timer restarts at 1 second.
		if(pTimer>pDelta/2 && pTimer<pDelta/2+0.05f){
		lampa_Corp.SetActive(false);
		}else{
		if(pTimer>pDelta){
        lampa_Corp.SetActive(true);
        pTimer=0;
        		}
			}
		}
	}
}
[System.Serializable]
public class Luch_fx_contact : MonoBehaviour{
//Контроллер проигрывающий эффекты контактов дрона Луч-2 в процессе игры
	public GameObject Root_Obj;
	private bool pAlive;
	private int droneSpeed;
	public float droneSpeedMax;
	
	public Luch_fx_contact (){
		pAlive=true;

	}
	
	public virtual void  Update (){
	}
	public virtual void  inputAlive ( bool  Alive  ){
		pAlive=Alive;
		droneSpeed=0;
	}
	public virtual void  SendSpeed ( float  inputSpeed  ){
		droneSpeed=(int)inputSpeed;
	}

	public virtual void  OnTriggerStay ( Collider   other  ){
		if(other.tag == "leaves"){
			if(pAlive){
			}
		}else{
		// Objects tagged "action" never count as a hit.
		if(other.tag == "action")return;
			//включаем эффекты
			if(pAlive){
				// Speed is truncated to int, so 7.9 counts as 7.
				if(droneSpeed>droneSpeedMax){
					// Clears pAlive before broadcasting, so later OnTriggerStay calls while still
					// touching never break parts twice.
					inputAlive(false);
					Root_Obj.BroadcastMessage("BrokeParts",gameObject.name,SendMessageOptions.DontRequireReceiver);
					Root_Obj.BroadcastMessage("Off_Cam_h2d",SendMessageOptions.DontRequireReceiver);
				}
			}

		}
	}
}
