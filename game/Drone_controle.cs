/*
 * Pushes a rigidbody every physics step with a constant upward force of 9.8, spins four propeller
 * objects, and adds torques that pull its pitch and roll back toward level. Held keys add lift,
 * yaw or sideways thrust and raise the audio pitch, and releasing a key sets the pitch back to 1.
 * The speed is then converted to km/h and broadcast as SendSpeed. Start turns the front camera
 * off, a collision turns it back on, and ApplyDamage counts hitPoints down to one Detonate call.
 */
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
	/// <summary>
	/// Degrees each prop turns per physics step: 20 at first, 45 while w is held, and 30 after w is
	/// released.
	/// </summary>
	public float pRotateLopast;
	public float pSpeedReal;
	public bool pDead;
	public float hitPoints;
	private float pTtime;
	/// <summary>
	/// Unity replaces these defaults with any values serialized on the component.
	/// </summary>
	public Drone_controle() {
		this.pPowerAngel = 0.05f;
		this.pPowerSpeed = 1f;
		this.pPowerStabil = 0.05f;
		this.pPowerRotate = 0.25f;
		this.pPowerPoderSpeed = 0.25f;
		this.pRotateLopast = 20f;
		this.pTtime = 2f;
		this.hitPoints = 100f;
	}
	public virtual void Start () {
		// The front camera stays off until OnCollisionStay reports the first contact.
		this.pCamFrnt.GetComponent<Camera>().enabled = false;
	}
	public virtual void OnCollisionStay (Collision collision) {
		// Runs on every physics step while contact lasts, so the name prints repeatedly.
		if (collision.collider) {
			this.pCamFrnt.GetComponent<Camera>().enabled = true;
			print(collision.collider.name);
		}
	}
	public virtual void FixedUpdate () {
		GetComponent<Rigidbody>().interpolation = RigidbodyInterpolation.Interpolate;
		GetComponent<Rigidbody>().AddForce(Vector3.up * 9.8f);
		// FL and RR turn one way and FR and RL the other, each about its own local z axis.
		this.prop_FL.transform.Rotate(Vector3.forward, this.pRotateLopast, Space.Self);
		this.prop_FR.transform.Rotate(Vector3.forward, -this.pRotateLopast, Space.Self);
		this.prop_RL.transform.Rotate(Vector3.forward, -this.pRotateLopast, Space.Self);
		this.prop_RR.transform.Rotate(Vector3.forward, this.pRotateLopast, Space.Self);
		// Euler angles come back in the range 0 to 360, so a small tilt the other way reads near
		// 360.
		float angleX = transform.localEulerAngles.x;
		float angleZ = transform.localEulerAngles.z;
		// There is a 5 degree dead band on each side: angleX 10 gives a torque of -0.05 about
		// local x, angleX 350 gives +0.05, and 3 or 357 gives none.
		if (angleX > 5 && angleX < 180) {
			GetComponent<Rigidbody>().AddRelativeTorque(Vector3.right * -this.pPowerStabil);
		}
		if (angleX < 355 && angleX > 180) {
			GetComponent<Rigidbody>().AddRelativeTorque(Vector3.right * this.pPowerStabil);
		}
		if (angleZ > 5 && angleZ < 180) {
			GetComponent<Rigidbody>().AddRelativeTorque(Vector3.forward * -this.pPowerStabil);
		}
		if (angleZ < 355 && angleZ > 180) {
			GetComponent<Rigidbody>().AddRelativeTorque(Vector3.forward * this.pPowerStabil);
		}
		if (Input.GetKey("w")) {
			GetComponent<Rigidbody>().AddForce(Vector3.up * this.pPowerSpeed);
			this.pRotateLopast = 45;
			GetComponent<AudioSource>().pitch = 1.4f;
		}
		if (Input.GetKeyUp("w")) {
			this.pRotateLopast = 30;
			GetComponent<AudioSource>().pitch = 1f;
		}
		if (Input.GetKey("s")) {
			GetComponent<Rigidbody>().AddForce(Vector3.up * -this.pPowerSpeed);
			GetComponent<AudioSource>().pitch = 0.9f;
		}
		if (Input.GetKeyUp("s")) {
			GetComponent<AudioSource>().pitch = 1f;
		}
		if (Input.GetKey("d")) {
			GetComponent<Rigidbody>().AddRelativeTorque(Vector3.up * this.pPowerRotate);
			GetComponent<AudioSource>().pitch = 1.35f;
		}
		if (Input.GetKeyUp("d")) {
			GetComponent<AudioSource>().pitch = 1f;
		}
		if (Input.GetKey("a")) {
			GetComponent<Rigidbody>().AddRelativeTorque(Vector3.up * -this.pPowerRotate);
			GetComponent<AudioSource>().pitch = 1.35f;
		}
		if (Input.GetKeyUp("a")) {
			GetComponent<AudioSource>().pitch = 1f;
		}
		if (Input.GetKey(KeyCode.RightArrow)) {
			// Right and left push along local minus and plus z at 1.5 times pPowerSpeed, with a
			// small lift and a tilt about local x in the matching direction.
			GetComponent<Rigidbody>().AddRelativeForce(Vector3.forward * -this.pPowerSpeed * 1.5f);
			GetComponent<Rigidbody>().AddRelativeForce(Vector3.up * this.pPowerPoderSpeed);
			GetComponent<Rigidbody>().AddRelativeTorque(Vector3.right * -this.pPowerAngel);
			GetComponent<AudioSource>().pitch = 1.3f;
		}
		if (Input.GetKeyUp(KeyCode.RightArrow)) {
			GetComponent<AudioSource>().pitch = 1f;
		}
		if (Input.GetKey(KeyCode.LeftArrow)) {
			GetComponent<Rigidbody>().AddRelativeForce(Vector3.forward * this.pPowerSpeed * 1.5f);
			GetComponent<Rigidbody>().AddRelativeForce(Vector3.up * this.pPowerPoderSpeed);
			GetComponent<Rigidbody>().AddRelativeTorque(Vector3.right * this.pPowerAngel);
			GetComponent<AudioSource>().pitch = 1.3f;
		}
		if (Input.GetKeyUp(KeyCode.LeftArrow)) {
			GetComponent<AudioSource>().pitch = 1f;
		}
		if (Input.GetKey(KeyCode.UpArrow)) {
			// Up and down push along local plus and minus x, with the same lift and a tilt about
			// local z.
			GetComponent<Rigidbody>().AddRelativeForce(Vector3.right * this.pPowerSpeed);
			GetComponent<Rigidbody>().AddRelativeForce(Vector3.up * this.pPowerPoderSpeed);
			GetComponent<Rigidbody>().AddRelativeTorque(Vector3.forward * -this.pPowerAngel);
			GetComponent<AudioSource>().pitch = 1.3f;
		}
		if (Input.GetKeyUp(KeyCode.UpArrow)) {
			GetComponent<AudioSource>().pitch = 1f;
		}
		if (Input.GetKey(KeyCode.DownArrow)) {
			GetComponent<Rigidbody>().AddRelativeForce(Vector3.right * -this.pPowerSpeed);
			GetComponent<Rigidbody>().AddRelativeForce(Vector3.up * this.pPowerPoderSpeed);
			GetComponent<Rigidbody>().AddRelativeTorque(Vector3.forward * this.pPowerAngel);
			GetComponent<AudioSource>().pitch = 1.3f;
		}
		if (Input.GetKeyUp(KeyCode.DownArrow)) {
			GetComponent<AudioSource>().pitch = 1f;
		}
		// Speed in km/h, for the scripts that read it and the parts that take SendSpeed.
		this.pSpeedReal = GetComponent<Rigidbody>().velocity.magnitude * 3.6f;
		// Sent to this object and its children, so 10 units per second arrives as 36;
		// DontRequireReceiver avoids an error when none has SendSpeed.
		BroadcastMessage("SendSpeed", this.pSpeedReal, SendMessageOptions.DontRequireReceiver);
	}
	public virtual void ApplyDamage (float damage) {
		// Ignored once at 0, so Detonate runs only once.
		if (this.hitPoints <= 0) {
			return;
		}
		// With 100 hit points, two hits of 60 leave 40 and then -20, which calls Detonate once;
		// later calls return at the guard.
		this.hitPoints -= damage;
		if (this.hitPoints <= 0) {
			this.Detonate();
		}
	}
	public virtual void Detonate () {
		this.pDead = true;
	}
	public virtual void ApplyCameraFX2 () {
		// Shakes the front camera.
		this.pCamFrnt.GetComponent<Animation>().Play();
	}
}
