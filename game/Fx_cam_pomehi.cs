using UnityEngine;

[System.Serializable]
public class Fx_cam_pomehi : MonoBehaviour
{
	// The white flash over the menu camera.
	public void FxCamPomehi ()
	{
		GetComponent<Animation>().Play();
	}
}
