/*
 * Places the object at one of up to five spawn points chosen at random when it starts. In trigger
 * mode it does not move. Instead, a "Drone" staying in the trigger starts a FixedUpdate timer that
 * spawns copies of pInstantObj in a burst.
 */
using UnityEngine;
[System.Serializable]
public class Random_position : MonoBehaviour {
	public Transform pRandTransform_01;
	public Transform pRandTransform_02;
	public Transform pRandTransform_03;
	public Transform pRandTransform_04;
	public Transform pRandTransform_05;
	public int pMaxRand = 5;
	public bool ifTrigger = false;
	public Transform pInstantObj;
	public Transform pInstantPosition;
	private int pTransformPosCount;
	private int pTemp = 0;
	private Transform inst;
	private bool ifCollide = false;
	public int pGener = 0;

	public Random_position () {
	}

	public virtual void  Start () {
		// Chooses which spawn point index to use, 1 to pMaxRand.
		pTransformPosCount = Random.Range (1, pMaxRand + 1);
		
		if (!ifTrigger) {
			// If pMaxRand is set above 5, any roll above 5 matches no branch and the object stays
			// where it was placed.
			if (pTransformPosCount == 1) {
				transform.position = pRandTransform_01.position;
			}
			if (pTransformPosCount == 2) {
				transform.position = pRandTransform_02.position;
			}
			if (pTransformPosCount == 3) {
				transform.position = pRandTransform_03.position;
			}
			if (pTransformPosCount == 4) {
				transform.position = pRandTransform_04.position;
			}
			if (pTransformPosCount == 5) {
				transform.position = pRandTransform_05.position;
			}
		}
	}

	public virtual void  InstatObects () {
		// The copy takes both position and rotation from pInstantPosition.
		inst = Instantiate (pInstantObj, pInstantPosition.position, pInstantPosition.rotation);
	}

	public virtual void  OnTriggerStay (Collider other) {
		if (ifTrigger) {
			if (other.name == "Drone") {
				ifCollide = true;
			}
		}
	}

	public virtual void  OnTriggerExit (Collider other) {
		if (ifTrigger) {
			if (other.name == "Drone") {
			}
		}
	}

	/// <summary>
	/// pTemp counts fixed steps, and a spawn happens when it passes 60, which is once every 61
	/// steps. The burst ends once pGener passes 10, which is after 11 spawns. A drone that is still
	/// inside the trigger then sets ifCollide again and starts a new burst.
	/// </summary>
	public virtual void  FixedUpdate () {
		if (ifCollide) {
			pTemp++;
			if (pTemp > 60) {
				pGener++;
				pTemp = 0;
				InstatObects();
			}
			
			if (pGener > 10) {
				ifCollide = false;
				pGener = 0;
			}
		}
	}
}
