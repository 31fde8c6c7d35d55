/// <summary>
/// Marks its game object in Awake so scene loads don't destroy it.
/// </summary>
[System.Serializable]
public class Dont_Destroy : UnityEngine.MonoBehaviour {
	public Dont_Destroy() {
	}
	public virtual void Awake () {
		DontDestroyOnLoad(gameObject);
	}
}
