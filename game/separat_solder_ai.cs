using System;
using UnityEngine;

/*
    separat_solder_ai script is in charge of controlling the AI of individual ground units,
    it controls attacking, when to stop, tracking and the destruction of the unit.
*/
[Serializable]
public class separat_solder_ai : MonoBehaviour
{
    public GameObject Obj;

    public Transform deadReplacement;

    public GameObject objScript;

    private Transform objTarget;

    private float pTimer;

    private bool pSwith;

    private bool pSwith2;

    private int MinDistance;

    public bool pStop;

    public Rigidbody projectile;

    public float initialSpeed;

    public int reloadTime;

    private int ammoCount;

    private float lastShot;

    public GameObject parentObj_not_collider;

    public float hitPoints;

    private float FireTemp;

    public Transform objStartFireBall;

    public int isEpty;

    private bool pSolderPlay;

    public separat_solder_ai()
    {
        hitPoints = 100f;
        initialSpeed = 20f;
        reloadTime = 3;
        ammoCount = 3;
        lastShot = -10f;
        pSolderPlay = true;
    }

    public virtual void Start()
    {
        // Integer Range excludes the maximum, so each soldier stops somewhere from 10 to 29 units
        // from the drone.
        MinDistance = UnityEngine.Random.Range(10, 30);
        objTarget = GameObject.Find("Drone").transform;
        objScript = GameObject.Find("Script");
    }

    public virtual void ApplyDamage(float damage)
    {
        // Once dead, further hits are ignored, so Detonate and the soldier count decrement run
        // only once.
        if (hitPoints <= 0)
        {
            return;
        }
        hitPoints -= damage;
        if (hitPoints <= 0)
        {
            Detonate();
        }
    }

    public virtual void Update()
    {
        //Distance to the player's drone
        float dist = Vector3.Distance(gameObject.transform.position, objTarget.position);
        // Scaled by 100, so the counter passes 1000 after about 10 seconds, giving one reload of 3
        // shots per cycle.
        pTimer += Time.deltaTime * 100f;
        if (pTimer > 1000)
        {
            //Reload
            ammoCount = 3;
            pTimer = 0;
            pSolderPlay = true;
        }
        //if player unit is too far away, resume moving
        if (dist > MinDistance && !pSwith)
        {
            SolderPlay();
            pSwith = true;
            pSwith2 = false;
        }
        //if player unit is close enough, update the movement flags
        if (dist < MinDistance && !pSwith2)
        {
            if (ammoCount > 0)
            {
                pSwith = false;
                pSwith2 = true;
            }
            else
            {
                pSwith = true;
                pSwith2 = false;
            }
        }
        //attack while within X distance
        if (dist < MinDistance)
        {
            if (ammoCount > 0)
            {
                //rotate towards player
                Quaternion b = Quaternion.LookRotation(objTarget.position - gameObject.transform.position, Vector3.up);
                gameObject.transform.rotation = Quaternion.Slerp(gameObject.transform.rotation, b, Time.deltaTime * UnityEngine.Random.Range(10, 10));
                objStartFireBall.LookAt(objTarget);
                Vector3 forward = objStartFireBall.TransformDirection(Vector3.forward);
                Vector3 from = objTarget.position - objStartFireBall.position;
                // Fire only once the muzzle points within 10 degrees of the drone.
                if (Vector3.Angle(forward, from) < 10)
                {
                    //attack if a player unit is within a small angle from the front of the unit
                    Fire();
                    SolderStop();
                }
            }
            else if (pSolderPlay)
            {
                //if player is within firing range, but all ammunition has been spent, start moving again
                SolderPlay();
                pSolderPlay = false;
            }
        }
        // Key releases send StartMove or Stop directly, regardless of distance or ammo.
        if (Input.GetKeyUp("2"))
        {
            SolderPlay();
        }
        if (Input.GetKeyUp("3"))
        {
            SolderStop();
        }
    }

    public virtual void Fire()
    {
        //launch a projectile when the fire timer has run out, reducing ammo count by one
        FireTemp += Time.deltaTime * 100f;
        if (FireTemp > 100f && ammoCount > 0)
        {
            FireTemp = 0;
            Rigidbody rigidbody = Instantiate(projectile, objStartFireBall.position, objStartFireBall.rotation);
            rigidbody.velocity = objStartFireBall.TransformDirection(new Vector3(0f, 0f, initialSpeed));
            if (parentObj_not_collider != null)
            {
                Physics.IgnoreCollision(rigidbody.GetComponent<Collider>(), parentObj_not_collider.GetComponent<Collider>());
            }
            lastShot = Time.time;
            ammoCount--;
        }
    }

    public virtual void SolderStop()
    {
        gameObject.SendMessage("Stop");
    }

    public virtual void SolderPlay()
    {
        gameObject.SendMessage("StartMove");
    }

    /// <summary>
    /// Removes the soldier without leaving a corpse, but still decrements the soldier count.
    /// </summary>
    public virtual void Destroy()
    {
        objScript.SendMessage("MinusSolder");
        UnityEngine.Object.Destroy(Obj);
    }

    public virtual void Detonate()
    {
        //create blood/flesh copy of person if all hit points are reduced to zero
        if (deadReplacement != null)
        {
            Transform corpse = Instantiate(deadReplacement, transform.position, transform.rotation);
            // Poses the corpse like the living body by matching child transforms by name.
            CopyTransformsRecurse(transform, corpse);
        }
        objScript.SendMessage("MinusSolder");
        UnityEngine.Object.Destroy(Obj);
    }

    public static void CopyTransformsRecurse(Transform src, Transform dst)
    {
        dst.position = src.position;
        dst.rotation = src.rotation;
        foreach (Transform child in dst)
        {
            // Children of dst with no same-named direct child in src keep their own pose.
            Transform srcChild = src.Find(child.name);
            if (srcChild != null)
            {
                CopyTransformsRecurse(srcChild, child);
            }
        }
    }

}
