using UnityEngine;

[System.Serializable]
public class Drone_controle : MonoBehaviour {
	public GameObject prop_FL;
	public GameObject prop_FR;
	public GameObject prop_RL;
	public GameObject prop_RR;
	public GameObject pObject;
	public GameObject pCamFrnt;
	public Quaternion pTemp;
	public float pPowerAngel;
	public float pPowerSpeed;
	public float pPowerStabil;
	public float pPowerRotate;
	public float pPowerPoderSpeed;
	public float pRotateLopast;
	public float pSpeedReal;
	public bool pDead;
	public float hitPoints;
	private float pTtime;
	public Drone_controle() {
		pPowerAngel = 0.05f;
		pPowerSpeed = 1f;
		pPowerStabil = 0.05f;
		pPowerRotate = 0.25f;
		pPowerPoderSpeed = 0.25f;
		// Propeller spin in degrees per physics step. It starts at 20, but after the first release
		// of "w" the idle value is 30.
		pRotateLopast = 20f;
		pTtime = 2f;
		hitPoints = 100f;
	}
	/// <summary>
	/// The front camera starts off. Only a collision turns it on, and nothing shown turns it off
	/// again.
	/// </summary>
	public virtual void Start () {
		pCamFrnt.GetComponent<Camera>().enabled = false;
	}
	public virtual void OnCollisionStay (Collision collision) {
		// Unity's implicit bool check on the collider. The first contact switches the camera on,
		// and it stays on.
		if (collision.collider) {
			pCamFrnt.GetComponent<Camera>().enabled = true;
			print(collision.collider.name);
		}
	}
	public virtual void FixedUpdate () {
		GetComponent<Rigidbody>().interpolation = RigidbodyInterpolation.Interpolate;
		GetComponent<Rigidbody>().AddForce(Vector3.up * 9.8f);
		// The diagonal pairs spin opposite ways: FL and RR go one way, FR and RL the other.
		prop_FL.transform.Rotate(Vector3.forward, pRotateLopast, Space.Self);
		prop_FR.transform.Rotate(Vector3.forward, -pRotateLopast, Space.Self);
		prop_RL.transform.Rotate(Vector3.forward, -pRotateLopast, Space.Self);
		prop_RR.transform.Rotate(Vector3.forward, pRotateLopast, Space.Self);
		// localEulerAngles gives 0 to 360, so a tilt of -10 degrees reads as 350.
		float angleX = transform.localEulerAngles.x;
		float angleZ = transform.localEulerAngles.z;
		// Tilts between 5 and 180 degrees get pushed back. Within 5 degrees of level is a dead
		// band with no correction.
		if (angleX > 5 && angleX < 180) {
			GetComponent<Rigidbody>().AddRelativeTorque(Vector3.right * -pPowerStabil);
		}
		// Tilts between 180 and 355, the negative side, get pushed the other way.
		if (angleX < 355 && angleX > 180) {
			GetComponent<Rigidbody>().AddRelativeTorque(Vector3.right * pPowerStabil);
		}
		if (angleZ > 5 && angleZ < 180) {
			GetComponent<Rigidbody>().AddRelativeTorque(Vector3.forward * -pPowerStabil);
		}
		if (angleZ < 355 && angleZ > 180) {
			GetComponent<Rigidbody>().AddRelativeTorque(Vector3.forward * pPowerStabil);
		}
		// Each key block below writes the engine pitch in turn. The last held key in this order
		// decides the pitch for the step.
		if (Input.GetKey("w")) {
			GetComponent<Rigidbody>().AddForce(Vector3.up * pPowerSpeed);
			pRotateLopast = 45;
			GetComponent<AudioSource>().pitch = 1.4f;
		}
		if (Input.GetKeyUp("w")) {
			pRotateLopast = 30;
			GetComponent<AudioSource>().pitch = 1f;
		}
		if (Input.GetKey("s")) {
			GetComponent<Rigidbody>().AddForce(Vector3.up * -pPowerSpeed);
			GetComponent<AudioSource>().pitch = 0.9f;
		}
		if (Input.GetKeyUp("s")) {
			GetComponent<AudioSource>().pitch = 1f;
		}
		if (Input.GetKey("d")) {
			GetComponent<Rigidbody>().AddRelativeTorque(Vector3.up * pPowerRotate);
			GetComponent<AudioSource>().pitch = 1.35f;
		}
		if (Input.GetKeyUp("d")) {
			GetComponent<AudioSource>().pitch = 1f;
		}
		if (Input.GetKey("a")) {
			GetComponent<Rigidbody>().AddRelativeTorque(Vector3.up * -pPowerRotate);
			GetComponent<AudioSource>().pitch = 1.35f;
		}
		if (Input.GetKeyUp("a")) {
			GetComponent<AudioSource>().pitch = 1f;
		}
		// For the arrow keys, local +right acts as the nose. Right and left push along local
		// forward at 1.5 times pPowerSpeed.
		if (Input.GetKey(KeyCode.RightArrow)) {
			GetComponent<Rigidbody>().AddRelativeForce(Vector3.forward * -pPowerSpeed * 1.5f);
			GetComponent<Rigidbody>().AddRelativeForce(Vector3.up * pPowerPoderSpeed);
			GetComponent<Rigidbody>().AddRelativeTorque(Vector3.right * -pPowerAngel);
			GetComponent<AudioSource>().pitch = 1.3f;
		}
		if (Input.GetKeyUp(KeyCode.RightArrow)) {
			GetComponent<AudioSource>().pitch = 1f;
		}
		if (Input.GetKey(KeyCode.LeftArrow)) {
			GetComponent<Rigidbody>().AddRelativeForce(Vector3.forward * pPowerSpeed * 1.5f);
			GetComponent<Rigidbody>().AddRelativeForce(Vector3.up * pPowerPoderSpeed);
			GetComponent<Rigidbody>().AddRelativeTorque(Vector3.right * pPowerAngel);
			GetComponent<AudioSource>().pitch = 1.3f;
		}
		if (Input.GetKeyUp(KeyCode.LeftArrow)) {
			GetComponent<AudioSource>().pitch = 1f;
		}
		if (Input.GetKey(KeyCode.UpArrow)) {
			GetComponent<Rigidbody>().AddRelativeForce(Vector3.right * pPowerSpeed);
			GetComponent<Rigidbody>().AddRelativeForce(Vector3.up * pPowerPoderSpeed);
			GetComponent<Rigidbody>().AddRelativeTorque(Vector3.forward * -pPowerAngel);
			GetComponent<AudioSource>().pitch = 1.3f;
		}
		if (Input.GetKeyUp(KeyCode.UpArrow)) {
			GetComponent<AudioSource>().pitch = 1f;
		}
		if (Input.GetKey(KeyCode.DownArrow)) {
			GetComponent<Rigidbody>().AddRelativeForce(Vector3.right * -pPowerSpeed);
			GetComponent<Rigidbody>().AddRelativeForce(Vector3.up * pPowerPoderSpeed);
			GetComponent<Rigidbody>().AddRelativeTorque(Vector3.forward * pPowerAngel);
			GetComponent<AudioSource>().pitch = 1.3f;
		}
		if (Input.GetKeyUp(KeyCode.DownArrow)) {
			GetComponent<AudioSource>().pitch = 1f;
		}
		// Speed in km/h, for the scripts that read it and the parts that take SendSpeed.
		pSpeedReal = GetComponent<Rigidbody>().velocity.magnitude * 3.6f;
		BroadcastMessage("SendSpeed", pSpeedReal, SendMessageOptions.DontRequireReceiver);
	}
	public virtual void ApplyDamage (float damage) {
		// Ignored once at 0, so Detonate runs only once.
		if (hitPoints <= 0) {
			return;
		}
		hitPoints -= damage;
		if (hitPoints <= 0) {
			Detonate();
		}
	}
	public virtual void Detonate () {
		pDead = true;
	}
	public virtual void ApplyCameraFX2 () {
		// Shakes the front camera.
		pCamFrnt.GetComponent<Animation>().Play();
	}
}
