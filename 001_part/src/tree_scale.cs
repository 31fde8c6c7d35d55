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
		rotation.y = Random.Range(0f, 1f);
		transform.localRotation = rotation;
	}
	
	void Update () {}
		
}
