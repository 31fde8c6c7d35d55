using UnityEngine;

[System.Serializable]
public class Prop_fx_contact : MonoBehaviour {
  public ParticleSystem pParticleFx_Collision_Plants;
  public GameObject Root_Obj;
  public GameObject other_Obj1;
  public GameObject other_Obj2;
  public GameObject other_Obj3;
  public AudioClip Audio_plants;
  public AudioClip Audio_contact_all;
  public bool pAlive;
  public Prop_fx_contact() {
    pAlive = true;
  }
  public virtual void Start() {
    pParticleFx_Collision_Plants.Pause();
    pParticleFx_Collision_Plants.enableEmission = false;
  }
  public virtual void Update() {
  }
  public virtual void inputAlive(bool Alive) {
    pAlive = Alive;
  }
  public virtual void OnTriggerStay(Collider other) {
    // Leaves are handled every physics step while overlapping, and always return early so foliage
    // never counts as a crash.
    if (other.tag == "leaves") {
      // The isPlaying check keeps the leaf effect, sound and forces from restarting while a
      // previous burst is still running.
      if (pAlive && !pParticleFx_Collision_Plants.isPlaying) {
        pParticleFx_Collision_Plants.enableEmission = true;
        pParticleFx_Collision_Plants.Play();
        // Damage is applied only when the sound starts, so one leaf pass costs 1 damage rather
        // than 1 per frame.
        if (!GetComponent<AudioSource>().isPlaying) {
          GetComponent<AudioSource>().clip = Audio_plants;
          GetComponent<AudioSource>().Play();
          Root_Obj.BroadcastMessage("ApplyDamage", 1);
        }
        
        int impact = 1000;
        
        // With impact 1000 the downward push is 1000 / 50 = 20 units of force, while the roll
        // torque uses the full 1000.
        Root_Obj.GetComponent<Rigidbody>().AddForce((- Vector3.up) * impact / 50, ForceMode.Force);
        // Left rotors roll the craft one way and right rotors the other; any other object name
        // gets no torque.
        if (gameObject.name == "PROP_FL" || gameObject.name == "PROP_RL")
          Root_Obj.GetComponent<Rigidbody>().AddRelativeTorque(Vector3.right * impact, ForceMode.Force); 
        else if (gameObject.name == "PROP_FR" || gameObject.name == "PROP_RR")
          Root_Obj.GetComponent<Rigidbody>().AddRelativeTorque((- Vector3.right) * impact, ForceMode.Force);
      }
      return;
    }
    if (other.tag == "action")
      return;
    // pAlive makes the crash run only once: the other rotors and this one are switched off before
    // Detonate is sent.
    if (pAlive) {
      GetComponent<AudioSource>().clip = Audio_contact_all;
      GetComponent<AudioSource>().Play();
      if (other_Obj1)
        other_Obj1.BroadcastMessage("inputAlive", false);
      if (other_Obj2)
        other_Obj2.BroadcastMessage("inputAlive", false);
      if (other_Obj3)
        other_Obj3.BroadcastMessage("inputAlive", false);
      inputAlive(false);
      Root_Obj.BroadcastMessage("Detonate");
      // Reports this rotor's object name; DontRequireReceiver lets the root have no BrokeParts
      // handler.
      Root_Obj.BroadcastMessage("BrokeParts", gameObject.name, SendMessageOptions.DontRequireReceiver);
    }
  }
}
