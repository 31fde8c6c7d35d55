using UnityEngine;

[System.Serializable] 
public class tree_scale : MonoBehaviour
{
	void Start ()
	{
		Scale();
	}
	
	public void Scale(){
		// One random factor for all axes keeps proportions; trees end up 60–100% of their size.
		float myScale = Random.Range(0.6f, 1f);
		transform.localScale = new Vector3(myScale, myScale, myScale);
		
		Quaternion rotation = transform.localRotation;
		// A random turn about the vertical, on top of the placed rotation.
		rotation = Quaternion.AngleAxis(Random.Range(0f, 360f), Vector3.up) * rotation;
		transform.localRotation = rotation;
	}
	
	void Update () {}
		
}
