using UnityEngine;

[System.Serializable]
public class Solder_count : MonoBehaviour
{
	public int pSolderCount;

	// Sent by each soldier as it dies.
	public void MinusSolder ()
	{
		pSolderCount--;
		print("Solders left: " + pSolderCount);
	}
}
