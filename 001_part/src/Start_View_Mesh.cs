using UnityEngine;

[System.Serializable]
public class Start_View_Mesh:MonoBehaviour
{
	public bool ifRevers;

	/// <summary>
	/// ifRevers hides the mesh at start; otherwise it is always shown.
	/// </summary>
	public virtual  void Start ()
	{
		MeshRenderer pMessrender = (MeshRenderer)GetComponent(typeof(MeshRenderer));
		if (ifRevers) {
			pMessrender.enabled = false;
		} else {
			pMessrender.enabled = true;
		}
	}
	
	public virtual  void Update ()
	{
	}
	
	public virtual  void Main ()
	{
	}
}
