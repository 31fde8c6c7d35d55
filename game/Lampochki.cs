/*
 * Blinks lampa_Corp for three seconds from Start and then leaves it on: Update counts time in
 * cycles of pDelta seconds and switches the object off for 0.05 s at each cycle's midpoint, from
 * 0.5 to 0.55 s when Delta is 1.
 */
using UnityEngine;
using System.Collections;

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
	
	
	/// <summary>
	/// While a run is going pComplAnim is false, so a second call does nothing.
	/// </summary>
	public virtual IEnumerator  AnimLampochki ( float Delta  ){
		if(pComplAnim){
		pDelta=Delta;
		ifAnim=true;
		pComplAnim=false;
		yield return new WaitForSeconds(3.0f);
		ifAnim=false;
		lampa_Corp.SetActive(true);
		pComplAnim=true;
		}
	}
	
	
	public virtual void  Update (){
		
		if(ifAnim){
		pTimer +=Time.deltaTime;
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
