using UnityEngine;

[System.Serializable]
public class Fire : MonoBehaviour
{
	public bool fire;

	void Update ()
	{
		// Space fires every weapon on the drone while it is held.
		fire = Input.GetKey("space");

		// Pressing fire with an empty machine gun starts its reload.
		if (Input.GetKeyDown("space")) {
			MachineGun pGun = GetComponentInChildren<MachineGun>();
			if (pGun && pGun.GetBulletsLeft() == 0)
				pGun.StartCoroutine(pGun.Reload());
		}

		if (fire)
			BroadcastMessage("Fire");
	}
}
