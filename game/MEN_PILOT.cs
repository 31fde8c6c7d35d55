/*
 * Runs a pilot character who reacts to hits, plays dodge, crouch and block clips, and dies when
 * his hit points run out. Start finds the object named "Drone", sends every score and death
 * message to it, and resets the pilot through Respawn. GetHit plays the hurt clip and effects,
 * takes a point from the drone's score and hands the damage to ApplyDamage. ApplyDamage starts
 * Detonate once, on the hit that takes hit points to zero or below. Detonate plays the death clip,
 * turns off the collider and destroys the object partway through that clip.
 */
using UnityEngine;

[System.Serializable]
public class MEN_PILOT : MonoBehaviour
{
    public bool ifNotPatroll; // патрулювання
    public float hitPoints = 100f; // HP
    private int Dist_to_Drone_max;

    public Transform voice_auch;
    public Transform voice_interest;
    public Transform voice_interest2;
    public Transform voice_interest3;
    public Transform voice_attack;
    public Transform voice_destroy;

    public Transform fx_attack;
    public Transform fx_gethit;
    public Transform fx_sethit;
    public Transform fx_destroy;

    private bool pEnable = true;

    /// <summary>
    /// Only Detonate clears this, and the object is destroyed soon after, so it never becomes true
    /// again.
    /// </summary>
    private bool ifAlive = true;

    private GameObject obj_Attaked;

    public GameObject obj_Animate;

    private int pCurrentPoint = 1;
    private bool pFlag = true;

    public virtual void Start()
    {
        // GameObject.Find returns null when no object has this name, and GetHit and Detonate then
        // skip their broadcasts.
        obj_Attaked = GameObject.Find("Drone");
        Respawn();
    }

    /// <summary>
    /// Puts back what Detonate takes away: full hit points and an enabled collider. It then goes to
    /// the idle clip.
    /// </summary>
    public virtual void Respawn()
    {
        hitPoints = 100;
        gameObject.GetComponent<Collider>().enabled = true;
        StopMove();
    }

    public virtual void StopMove()
    {
        obj_Animate.GetComponent<Animation>().CrossFade("maleIdle_Pilot", 0.2f);
    }

    public virtual System.Collections.IEnumerator GetHit( float damage )
    {
        pEnable = false;

        obj_Animate.GetComponent<Animation>().CrossFade("maleGetHit", 0.2f);
        Instantiate(voice_auch, transform.position, transform.rotation);
        Instantiate(fx_gethit, transform.position, transform.rotation);
        if (obj_Attaked)
        {
            // BroadcastMessage reaches the drone and all its children. DontRequireReceiver lets
            // these two calls pass silently when nothing handles them.
            obj_Attaked.BroadcastMessage("AplyScoreName", "Attack Human! ", SendMessageOptions.DontRequireReceiver);
            obj_Attaked.BroadcastMessage("AplyGuiScore", -1, SendMessageOptions.DontRequireReceiver);
        }
        // Damage comes after the hurt cross-fade. On a lethal hit, Detonate runs at once up to its
        // first yield, so its death clip replaces the hurt clip.
        ApplyDamage(damage);
        yield return new WaitForSeconds(obj_Animate.GetComponent<Animation>()["maleGetHit"].length);

        pEnable = true;
        // A pilot killed by this hit keeps his death clip.
        if (ifAlive) StopMove();
    }

    /// <summary>
    /// Hits that arrive after death are ignored, so Detonate starts only once. For example, with
    /// damage 30 from 100: 70, 40, 10, then -20 starts Detonate, and a fifth hit returns at once.
    /// </summary>
    public virtual void ApplyDamage( float damage )
    {
        if (hitPoints <= 0)
            return;
        hitPoints -= damage;
        if (hitPoints <= 0)
            StartCoroutine(Detonate());
    }

    /// <summary>
    /// Uklon, Croach and Block share one pattern: cross-fade to a clip, play a voice, and wait out
    /// the clip's length. None of them returns to idle afterward.
    /// </summary>
    public virtual System.Collections.IEnumerator Uklon()
    {
        pEnable = false;

        obj_Animate.GetComponent<Animation>().CrossFade("maleSideDodge", 0.2f);
        Instantiate(voice_interest, transform.position, transform.rotation);
        yield return new WaitForSeconds(obj_Animate.GetComponent<Animation>()["maleSideDodge"].length);

        pEnable = true;
    }

    public virtual System.Collections.IEnumerator Croach()
    {
        pEnable = false;

        obj_Animate.GetComponent<Animation>().CrossFade("maleCrouch", 0.2f);
        Instantiate(voice_interest2, transform.position, transform.rotation);
        yield return new WaitForSeconds(obj_Animate.GetComponent<Animation>()["maleCrouch"].length);

        pEnable = true;
    }

    public virtual System.Collections.IEnumerator Block()
    {
        pEnable = false;

        obj_Animate.GetComponent<Animation>().CrossFade("maleDuckBlock", 0.2f);
        Instantiate(voice_interest3, transform.position, transform.rotation);
        yield return new WaitForSeconds(obj_Animate.GetComponent<Animation>()["maleDuckBlock"].length);

        pEnable = true;
    }

    public virtual System.Collections.IEnumerator Detonate()
    {
        pEnable = false;
        ifAlive = false;

        obj_Animate.GetComponent<Animation>().CrossFade("maleDeath01", 0.2f);
        Instantiate(voice_destroy, transform.position, transform.rotation);
        Transform fx = Instantiate(fx_destroy, transform.position, transform.rotation);
        // Drops the death effect 0.6 units below the pilot's position.
        fx.position = new Vector3(fx.position.x, fx.position.y - 0.6f, fx.position.z);
        // With the collider off, raycasts and further hits pass through the body while the death
        // clip plays.
        gameObject.GetComponent<Collider>().enabled = false;
        if (obj_Attaked) obj_Attaked.BroadcastMessage("Detonate");

        // The object is destroyed halfway through the death clip, so the second half never plays.
        yield return new WaitForSeconds(obj_Animate.GetComponent<Animation>()["maleDeath01"].length / 2);

        Destroy(gameObject);

        pEnable = true;

    }
}
