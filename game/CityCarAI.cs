/*
 * Spins a car's wheels at a speed governed by a line-of-sight check between two transforms. Each
 * frame Update runs the check, then turns each fully assigned set of four wheels by rotateSpeed
 * degrees about its local axis. A blocked line starts a quick slowdown to a stop, and a clear line
 * starts a stepped ramp back up to pMaxSpeed. The two flags let each change of state start only
 * one coroutine, and the coroutines re-read them after every wait so that a newer state overrides
 * an older one.
 */
using System;
using UnityEngine;
using System.Collections;



[Serializable]
public class CityCarAI : MonoBehaviour
{
	
	public GameObject wheel_FL;
	
	public GameObject wheel_FR;
	
	public GameObject wheel_RL;
	
	public GameObject wheel_RR;
	
	public GameObject wheel_FL_Back;
	
	public GameObject wheel_FR_Back;
	
	public GameObject wheel_RL_Back;
	
	public GameObject wheel_RR_Back;
	
	public GameObject obj_pill;
	
	public AudioSource Audio_Chanel_01;
	
	public AudioClip SoundEngine_Def;
	
	public AudioClip SoundEngine_Up;
	
	/// <summary>
	/// Degrees each wheel turns per frame, set only through ChangeSpeed.
	/// </summary>
	private float rotateSpeed = 0;
	
	private Transform objTarget;
	
	private bool pSwithOut = false;
	
	private bool pSwithIn = false;
	
	private float pTimer = 0;
	
	public Transform objRayStart;
	
	public Transform objRayFinish;
	
	public float pMaxSpeed = 8;
	
	
	public virtual void  Start()
	{
		obj_pill.SetActive(true);
		BroadcastMessage("StartMove");
		Audio_Chanel_01.clip = SoundEngine_Def;
		Audio_Chanel_01.loop = true;
		Audio_Chanel_01.volume = 0.75f;
		Audio_Chanel_01.Play();
		ChangeSpeed(8);
	}
	
	
	/// <summary>
	/// Scales by 3, so the starting value of 8 gives 24 degrees per frame and a step of 2 gives 6.
	/// </summary>
	public virtual void  ChangeSpeed( float rotate  )
	{
		rotateSpeed = rotate * 3;
	}
	
	
	public virtual void  CanSeeTarget()
	{
		// Linecast is true when any collider lies between the points; pSwithIn stays set until the
		// line clears, so this fires once per blockage.
		if( Physics.Linecast (objRayStart.position, objRayFinish.position) && ! pSwithIn )
		{
			StartCoroutine( SpeedSlow() );
			pSwithIn = true;
			pSwithOut = false;
		}
		if( ! Physics.Linecast (objRayStart.position, objRayFinish.position) && !pSwithOut)
		{
			StartCoroutine( SpeedUp() );
			pSwithOut = true;
			pSwithIn = false;
		}
	}
	
	
	public virtual IEnumerator  SpeedSlow()
	{
		// BroadcastMessage also reaches ChangeSpeed on child objects.
		BroadcastMessage("ChangeSpeed",2);
		yield return new WaitForSeconds(0.25f);
		if(pSwithIn)BroadcastMessage("ChangeSpeed",0);
	}
	
	
	public virtual IEnumerator  SpeedUp()
	{
		BroadcastMessage("ChangeSpeed",2);
		yield return new WaitForSeconds(1);
		// Each step re-checks the flag, so a path blocked again in the meantime keeps the car stopped.
		if(pSwithOut)BroadcastMessage("ChangeSpeed",4);
		yield return new WaitForSeconds(1);
		if(pSwithOut)BroadcastMessage("ChangeSpeed",6);
		yield return new WaitForSeconds(1);
		// With the defaults the ramp runs 6, 12, 18, then 24 degrees per frame over three seconds.
		if(pSwithOut)BroadcastMessage("ChangeSpeed",pMaxSpeed);
	}
	
	
	public virtual void  Update()
	{
		if( objRayStart ) CanSeeTarget();
		if(wheel_FL && wheel_FR && wheel_RL && wheel_RR)
		{
			wheel_FL.transform.Rotate(Vector3.left,  -rotateSpeed ,Space.Self );
			wheel_FR.transform.Rotate(Vector3.left,  -rotateSpeed ,Space.Self );
			wheel_RL.transform.Rotate(Vector3.left,  -rotateSpeed ,Space.Self );
			wheel_RR.transform.Rotate(Vector3.left,  -rotateSpeed ,Space.Self );
		}
		if(wheel_FL_Back && wheel_FR_Back && wheel_RL_Back && wheel_RR_Back)
		{
			wheel_FL_Back.transform.Rotate(Vector3.left,  -rotateSpeed ,Space.Self );
			wheel_FR_Back.transform.Rotate(Vector3.left,  -rotateSpeed ,Space.Self );
			wheel_RL_Back.transform.Rotate(Vector3.left,  -rotateSpeed ,Space.Self );
			wheel_RR_Back.transform.Rotate(Vector3.left,  -rotateSpeed ,Space.Self );
		}
	}
}
