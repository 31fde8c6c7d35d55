/*
 * Handles one part's contact effects: staying in a trigger tagged "leaves" plays a particle burst
 * and sound, damages the root object and pushes it down and tilts it, while any other contact not
 * tagged "action" shuts this part and its linked objects down and tells the root to detonate. The
 * pAlive flag, also set by sibling broadcasts through inputAlive, gates both paths.
 */
using UnityEngine;

[System.Serializable]
public class Prop_fx_contact : MonoBehaviour {
  public UnityEngine.ParticleSystem pParticleFx_Collision_Plants;
  public UnityEngine.GameObject Root_Obj;
  public UnityEngine.GameObject other_Obj1;
  public UnityEngine.GameObject other_Obj2;
  public UnityEngine.GameObject other_Obj3;
  public UnityEngine.AudioClip Audio_plants;
  public UnityEngine.AudioClip Audio_contact_all;
  public bool pAlive;
  public Prop_fx_contact() {
    this.pAlive = true;
  }
  public virtual void Start() {
    // The effect starts paused with emission off, so it shows only after leaves are touched.
    this.pParticleFx_Collision_Plants.Pause();
    this.pParticleFx_Collision_Plants.enableEmission = false;
  }
  public virtual void Update() {
  }
  public virtual void inputAlive(bool Alive) {
    this.pAlive = Alive;
  }
  public virtual void OnTriggerStay(Collider other) {
    if (other.tag == "leaves") {
      // The isPlaying check allows one burst per effect run, so the push below is not repeated
      // every physics step while it plays.
      if (this.pAlive && !this.pParticleFx_Collision_Plants.isPlaying) {
        this.pParticleFx_Collision_Plants.enableEmission = true;
        this.pParticleFx_Collision_Plants.Play();
        if (!this.GetComponent<AudioSource>().isPlaying) {
          this.GetComponent<AudioSource>().clip = this.Audio_plants;
          this.GetComponent<AudioSource>().Play();
          // Damage of 1 goes out only when the clip was idle, so at most once per sound.
          this.Root_Obj.BroadcastMessage("ApplyDamage", 1);
        }
        
        int impact = 1000;
        
        // With impact 1000, the root gets a downward force of 20 and a torque of 1000 about its
        // local x axis. The torque's sign depends on whether this object's name is a left or right
        // one, and other names get no torque.
        this.Root_Obj.GetComponent<Rigidbody>().AddForce((- Vector3.up) * impact / 50, ForceMode.Force);
        if (this.gameObject.name == "PROP_FL" || this.gameObject.name == "PROP_RL")
          this.Root_Obj.GetComponent<Rigidbody>().AddRelativeTorque(Vector3.right * impact, ForceMode.Force); 
        else if (this.gameObject.name == "PROP_FR" || this.gameObject.name == "PROP_RR")
          this.Root_Obj.GetComponent<Rigidbody>().AddRelativeTorque((- Vector3.right) * impact, ForceMode.Force);
      }
      return;
    }
    if (other.tag == "action")
      return;
    if (this.pAlive) {
      this.GetComponent<AudioSource>().clip = this.Audio_contact_all;
      this.GetComponent<AudioSource>().Play();
      if (this.other_Obj1)
        this.other_Obj1.BroadcastMessage("inputAlive", false);
      if (this.other_Obj2)
        this.other_Obj2.BroadcastMessage("inputAlive", false);
      if (this.other_Obj3)
        this.other_Obj3.BroadcastMessage("inputAlive", false);
      // Clearing pAlive before the broadcasts makes later stays skip both paths, so Detonate and
      // BrokeParts are sent only once.
      this.inputAlive(false);
      this.Root_Obj.BroadcastMessage("Detonate");
      this.Root_Obj.BroadcastMessage("BrokeParts", this.gameObject.name, SendMessageOptions.DontRequireReceiver);
    }
  }
}
