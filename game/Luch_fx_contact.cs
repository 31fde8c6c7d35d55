/*
 * Reports a too-fast contact of this part: SendSpeed stores the speed cut to a whole number, and
 * touching anything not tagged leaves or action above droneSpeedMax broadcasts BrokeParts with
 * this object's name, then Off_Cam_h2d, through Root_Obj's tree.
 */
using UnityEngine;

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
		if(other.tag == "action")return;
			//включаем эффекты
			if(pAlive){
				if(droneSpeed>droneSpeedMax){
					// Clearing pAlive first, which also zeroes the speed, makes the report go out
					// once until inputAlive(true).
					inputAlive(false);
					Root_Obj.BroadcastMessage("BrokeParts",gameObject.name,SendMessageOptions.DontRequireReceiver);
					Root_Obj.BroadcastMessage("Off_Cam_h2d",SendMessageOptions.DontRequireReceiver);
				}
			}

		}
	}
}
