/*
 * Turns this object's mesh renderer on when a camera sees it and off when none do, logging each
 * change.
 */
using UnityEngine;

[System.Serializable]
public class VisibleControll:MonoBehaviour
{

	public MeshRenderer pmeshrender;
	
	public virtual  void Start ()
	{
		pmeshrender = GetComponent<MeshRenderer>();
	}
	
	public virtual  void OnBecameVisible ()
	{
		pmeshrender.enabled = true;
		print("OnBecameVisible");
	}
	
	public virtual  void OnBecameInvisible ()
	{
		pmeshrender.enabled = false;
		print("OnBecameInvisible");
	}
}
