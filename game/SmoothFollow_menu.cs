using UnityEngine;

[System.Serializable]
public class SmoothFollow_menu : MonoBehaviour
{
	public Transform target;
	public float pSmooth = 2.0f;

	public void ChangeTarget (Transform targets)
	{
		target = targets;
	}

	void LateUpdate ()
	{
		// Each frame covers a part of the way left, so the camera slows as it arrives.
		transform.position = Vector3.Lerp(transform.position, target.position, Time.deltaTime * pSmooth);
		transform.rotation = Quaternion.Slerp(transform.rotation, target.rotation, Time.deltaTime * pSmooth);
	}
}
