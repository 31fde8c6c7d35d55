/*
 * Shows or hides this object's mesh once at startup: hidden when ifRevers is set, shown otherwise.
 */
using UnityEngine;

[System.Serializable]
public class Start_View_Mesh:MonoBehaviour
{
	public bool ifRevers;

	public virtual  void Start ()
	{
		MeshRenderer pMeshRender = GetComponent<MeshRenderer>();
		if (ifRevers) {
			pMeshRender.enabled = false;
		} else {
			pMeshRender.enabled = true;
		}
	}
	
	public virtual  void Update ()
	{
	}
}
