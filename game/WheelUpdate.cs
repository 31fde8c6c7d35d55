/*
 * Runs a vehicle's engine audio and wheel spin: Start sets up a looping idle sound and a one-shot
 * rev sound, and ChangeSpeed passes each speed value to all four wheels, plays the rev sound at
 * high speed and shows obj_pill while moving.
 */
using UnityEngine;

[System.Serializable]
public class WheelUpdate:MonoBehaviour
{
	public GameObject wheel_FL;
	public GameObject wheel_FR;
	public GameObject wheel_RL;
	public GameObject wheel_RR;
	public GameObject obj_pill;
	public AudioSource Audio_Chanel_01;
	public AudioSource Audio_Chanel_02;
	public AudioClip SoundEngine_Def;
	public AudioClip SoundEngine_Up;

	public GameObject ObjHoMove;

	
	public virtual  void Start ()
	{
		obj_pill.SetActive (false);
		
		Audio_Chanel_01.clip = SoundEngine_Def;
		Audio_Chanel_01.loop = true;
		Audio_Chanel_01.Play ();
		Audio_Chanel_01.volume = 0.75f;
		
		Audio_Chanel_02.clip = SoundEngine_Up;
		Audio_Chanel_02.loop = false;
		Audio_Chanel_02.volume = 1.25f;
		
		//если указано свободное движение
		if (PlayerPrefs.GetInt("FreeFLy") == 1) {
			// BroadcastMessage reaches this object and all its children.
			BroadcastMessage("StartMove");
		}
	}
	
	public virtual  void ChangeSpeed (float rotate)
	{
		// DontRequireReceiver lets a wheel lack an UpdateSpeedWheel handler without logging an
		// error.
		wheel_FL.BroadcastMessage ("UpdateSpeedWheel", rotate, SendMessageOptions.DontRequireReceiver);
		wheel_FR.BroadcastMessage ("UpdateSpeedWheel", rotate, SendMessageOptions.DontRequireReceiver);
		wheel_RL.BroadcastMessage ("UpdateSpeedWheel", rotate, SendMessageOptions.DontRequireReceiver);
		wheel_RR.BroadcastMessage ("UpdateSpeedWheel", rotate, SendMessageOptions.DontRequireReceiver);
		
		// For example, 7 plays the rev sound unless it is already playing and shows obj_pill; 3
		// only shows obj_pill; 0 or less hides it.
		if (rotate > 0) {
			if (rotate > 6) {
				if (!Audio_Chanel_02.isPlaying) {
					Audio_Chanel_02.Play ();
				}
			}
			
			obj_pill.SetActive (true);
		} else {
			obj_pill.SetActive (false);
		}
		
	}
}
