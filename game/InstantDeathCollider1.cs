using UnityEngine;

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
