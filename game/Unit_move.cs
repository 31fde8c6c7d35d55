using UnityEngine;

[System.Serializable]
public class Unit_move : MonoBehaviour
{
	public float pSpeed = 3f;
	private bool pMove;

	public void StartMove ()
	{
		pMove = true;
	}

	public void Stop ()
	{
		pMove = false;
	}

	public void ChangeSpeed (float speed)
	{
		pSpeed = speed;
	}

	void Update ()
	{
		// Along the unit's own forward, pSpeed units a second.
		if (pMove)
			transform.Translate(Vector3.forward * pSpeed * Time.deltaTime);
	}
}
