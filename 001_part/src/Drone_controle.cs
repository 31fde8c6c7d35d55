[System.Serializable]
public class Drone_controle : UnityEngine.MonoBehaviour {
	public UnityEngine.GameObject prop_FL;
	public UnityEngine.GameObject prop_FR;
	public UnityEngine.GameObject prop_RL;
	public UnityEngine.GameObject prop_RR;
	public UnityEngine.GameObject pObject;
	public UnityEngine.GameObject pCamFrnt;
	public UnityEngine.Quaternion pTemp;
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
		this.pPowerAngel = 0.05f;
		this.pPowerSpeed = 1f;
		this.pPowerStabil = 0.05f;
		this.pPowerRotate = 0.25f;
		this.pPowerPoderSpeed = 0.25f;
		// Propeller spin in degrees per physics step. It starts at 20, but after the first release
		// of "w" the idle value is 30.
		this.pRotateLopast = 20f;
		this.pTtime = 2f;
		this.hitPoints = 100f;
	}
	/// <summary>
	/// The front camera starts off. Only a collision turns it on, and nothing shown turns it off
	/// again.
	/// </summary>
	public virtual void Start () {
		((UnityEngine.Behaviour)this.pCamFrnt.GetComponent<UnityEngine.Camera>()).enabled = false;
	}
	public virtual void OnCollisionStay (UnityEngine.Collision collision) {
		// Unity's implicit bool check on the collider. The first contact switches the camera on,
		// and it stays on.
		if (collision.collider) {
			((UnityEngine.Behaviour)this.pCamFrnt.GetComponent<UnityEngine.Camera>()).enabled = true;
			UnityEngine.MonoBehaviour.print(((UnityEngine.Object)collision.collider).name);
		}
	}
	public virtual void FixedUpdate () {
		((UnityEngine.Component)this).GetComponent<UnityEngine.Rigidbody>().interpolation = UnityEngine.RigidbodyInterpolation.Interpolate;
		((UnityEngine.Component)this).GetComponent<UnityEngine.Rigidbody>().AddForce(UnityEngine.Vector3.up * 9.8f);
		// The diagonal pairs spin opposite ways: FL and RR go one way, FR and RL the other.
		this.prop_FL.transform.Rotate(UnityEngine.Vector3.forward, this.pRotateLopast, UnityEngine.Space.Self);
		this.prop_FR.transform.Rotate(UnityEngine.Vector3.forward, -this.pRotateLopast, UnityEngine.Space.Self);
		this.prop_RL.transform.Rotate(UnityEngine.Vector3.forward, -this.pRotateLopast, UnityEngine.Space.Self);
		this.prop_RR.transform.Rotate(UnityEngine.Vector3.forward, this.pRotateLopast, UnityEngine.Space.Self);
		// localEulerAngles gives 0 to 360, so a tilt of -10 degrees reads as 350.
		float angleX = ((UnityEngine.Component)this).transform.localEulerAngles.x;
		float angleZ = ((UnityEngine.Component)this).transform.localEulerAngles.z;
		// Tilts between 5 and 180 degrees get pushed back. Within 5 degrees of level is a dead
		// band with no correction.
		if (!(angleX <= 5) && !(angleX >= 180)) {
			((UnityEngine.Component)this).GetComponent<UnityEngine.Rigidbody>().AddRelativeTorque(UnityEngine.Vector3.right * -this.pPowerStabil);
		}
		// Tilts between 180 and 355, the negative side, get pushed the other way.
		if (!(angleX >= 355) && !(angleX <= 180)) {
			((UnityEngine.Component)this).GetComponent<UnityEngine.Rigidbody>().AddRelativeTorque(UnityEngine.Vector3.right * this.pPowerStabil);
		}
		if (!(angleZ <= 5) && !(angleZ >= 180)) {
			((UnityEngine.Component)this).GetComponent<UnityEngine.Rigidbody>().AddRelativeTorque(UnityEngine.Vector3.forward * -this.pPowerStabil);
		}
		if (!(angleZ >= 355) && !(angleZ <= 180)) {
			((UnityEngine.Component)this).GetComponent<UnityEngine.Rigidbody>().AddRelativeTorque(UnityEngine.Vector3.forward * this.pPowerStabil);
		}
		// Each key block below writes the engine pitch in turn. The last held key in this order
		// decides the pitch for the step.
		if (UnityEngine.Input.GetKey("w")) {
			((UnityEngine.Component)this).GetComponent<UnityEngine.Rigidbody>().AddForce(UnityEngine.Vector3.up * this.pPowerSpeed);
			this.pRotateLopast = 45;
			((UnityEngine.Component)this).GetComponent<UnityEngine.AudioSource>().pitch = 1.4f;
		}
		if (UnityEngine.Input.GetKeyUp("w")) {
			this.pRotateLopast = 30;
			((UnityEngine.Component)this).GetComponent<UnityEngine.AudioSource>().pitch = 1f;
		}
		if (UnityEngine.Input.GetKey("s")) {
			((UnityEngine.Component)this).GetComponent<UnityEngine.Rigidbody>().AddForce(UnityEngine.Vector3.up * -this.pPowerSpeed);
			((UnityEngine.Component)this).GetComponent<UnityEngine.AudioSource>().pitch = 0.9f;
		}
		if (UnityEngine.Input.GetKeyUp("s")) {
			((UnityEngine.Component)this).GetComponent<UnityEngine.AudioSource>().pitch = 1f;
		}
		if (UnityEngine.Input.GetKey("d")) {
			((UnityEngine.Component)this).GetComponent<UnityEngine.Rigidbody>().AddRelativeTorque(UnityEngine.Vector3.up * this.pPowerRotate);
			((UnityEngine.Component)this).GetComponent<UnityEngine.AudioSource>().pitch = 1.35f;
		}
		if (UnityEngine.Input.GetKeyUp("d")) {
			((UnityEngine.Component)this).GetComponent<UnityEngine.AudioSource>().pitch = 1f;
		}
		if (UnityEngine.Input.GetKey("a")) {
			((UnityEngine.Component)this).GetComponent<UnityEngine.Rigidbody>().AddRelativeTorque(UnityEngine.Vector3.up * -this.pPowerRotate);
			((UnityEngine.Component)this).GetComponent<UnityEngine.AudioSource>().pitch = 1.35f;
		}
		if (UnityEngine.Input.GetKeyUp("a")) {
			((UnityEngine.Component)this).GetComponent<UnityEngine.AudioSource>().pitch = 1f;
		}
		// For the arrow keys, local +right acts as the nose. Right and left push along local
		// forward at 1.5 times pPowerSpeed.
		if (UnityEngine.Input.GetKey(UnityEngine.KeyCode.RightArrow)) {
			((UnityEngine.Component)this).GetComponent<UnityEngine.Rigidbody>().AddRelativeForce(UnityEngine.Vector3.forward * -this.pPowerSpeed * 1.5f);
			((UnityEngine.Component)this).GetComponent<UnityEngine.Rigidbody>().AddRelativeForce(UnityEngine.Vector3.up * this.pPowerPoderSpeed);
			((UnityEngine.Component)this).GetComponent<UnityEngine.Rigidbody>().AddRelativeTorque(UnityEngine.Vector3.right * -this.pPowerAngel);
			((UnityEngine.Component)this).GetComponent<UnityEngine.AudioSource>().pitch = 1.3f;
		}
		if (UnityEngine.Input.GetKeyUp(UnityEngine.KeyCode.RightArrow)) {
			((UnityEngine.Component)this).GetComponent<UnityEngine.AudioSource>().pitch = 1f;
		}
		if (UnityEngine.Input.GetKey(UnityEngine.KeyCode.LeftArrow)) {
			((UnityEngine.Component)this).GetComponent<UnityEngine.Rigidbody>().AddRelativeForce(UnityEngine.Vector3.forward * this.pPowerSpeed * 1.5f);
			((UnityEngine.Component)this).GetComponent<UnityEngine.Rigidbody>().AddRelativeForce(UnityEngine.Vector3.up * this.pPowerPoderSpeed);
			((UnityEngine.Component)this).GetComponent<UnityEngine.Rigidbody>().AddRelativeTorque(UnityEngine.Vector3.right * this.pPowerAngel);
			((UnityEngine.Component)this).GetComponent<UnityEngine.AudioSource>().pitch = 1.3f;
		}
		if (UnityEngine.Input.GetKeyUp(UnityEngine.KeyCode.LeftArrow)) {
			((UnityEngine.Component)this).GetComponent<UnityEngine.AudioSource>().pitch = 1f;
		}
		if (UnityEngine.Input.GetKey(UnityEngine.KeyCode.UpArrow)) {
			((UnityEngine.Component)this).GetComponent<UnityEngine.Rigidbody>().AddRelativeForce(UnityEngine.Vector3.right * this.pPowerSpeed);
			((UnityEngine.Component)this).GetComponent<UnityEngine.Rigidbody>().AddRelativeForce(UnityEngine.Vector3.up * this.pPowerPoderSpeed);
			((UnityEngine.Component)this).GetComponent<UnityEngine.Rigidbody>().AddRelativeTorque(UnityEngine.Vector3.forward * -this.pPowerAngel);
			((UnityEngine.Component)this).GetComponent<UnityEngine.AudioSource>().pitch = 1.3f;
		}
		if (UnityEngine.Input.GetKeyUp(UnityEngine.KeyCode.UpArrow)) {
			((UnityEngine.Component)this).GetComponent<UnityEngine.AudioSource>().pitch = 1f;
		}
		if (UnityEngine.Input.GetKey(UnityEngine.KeyCode.DownArrow)) {
			((UnityEngine.Component)this).GetComponent<UnityEngine.Rigidbody>().AddRelativeForce(UnityEngine.Vector3.right * -this.pPowerSpeed);
			((UnityEngine.Component)this).GetComponent<UnityEngine.Rigidbody>().AddRelativeForce(UnityEngine.Vector3.up * this.pPowerPoderSpeed);
			((UnityEngine.Component)this).GetComponent<UnityEngine.Rigidbody>().AddRelativeTorque(UnityEngine.Vector3.forward * this.pPowerAngel);
			((UnityEngine.Component)this).GetComponent<UnityEngine.AudioSource>().pitch = 1.3f;
		}
		if (UnityEngine.Input.GetKeyUp(UnityEngine.KeyCode.DownArrow)) {
			((UnityEngine.Component)this).GetComponent<UnityEngine.AudioSource>().pitch = 1f;
		}
		// Speed in km/h, for the scripts that read it and the parts that take SendSpeed.
		this.pSpeedReal = ((UnityEngine.Component)this).GetComponent<UnityEngine.Rigidbody>().velocity.magnitude * 3.6f;
		((UnityEngine.Component)this).BroadcastMessage("SendSpeed", this.pSpeedReal, UnityEngine.SendMessageOptions.DontRequireReceiver);
	}
	public virtual void ApplyDamage (float damage) {
		// Ignored once at 0, so Detonate runs only once.
		if (this.hitPoints <= 0) {
			return;
		}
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
		this.pCamFrnt.GetComponent<UnityEngine.Animation>().Play();
	}
	public virtual void Main() {
	}
}
