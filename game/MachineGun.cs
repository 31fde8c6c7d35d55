/*
 * Fires a hitscan gun from this object's forward axis. Each Fire call catches up on the shots due
 * since the last call and starts one FireOneShot coroutine per shot. A shot raycasts up to range
 * and plays effects. It pushes any rigidbody it hits and sends ApplyDamage up the hit object's
 * hierarchy, then uses up a bullet. FireOneShot also records the frame and re-enables the
 * component, which lets LateUpdate show the muzzle flash for that one frame. Reload refills the
 * magazine from the spare clips.
 */
using UnityEngine;

[System.Serializable]
public class MachineGun : MonoBehaviour
{
    public float range = 100f; // Range battle
    public float fireRate = 0.05f;
    public float force = 10f;
    public float damage = 5f;
    public int bulletsPerClip = 30; // count bullets to enter in magazin
    public int clips = 1; // count clips with bullets
    public float reloadTime = .5f; // time to reload

    public ParticleSystem hitParticles; // on surface
    public GameObject hitParticlesZomb; // on zombe
    public ParticleSystem PuliParticles;
    public ParticleSystem DimokParticles;

    public Renderer muzzleFlash;

    public AudioClip soundShoot;
    public AudioClip soundShootPopadanie;
    public AudioClip soundReload;

    public GameObject rootObj;

    /// <summary>
    /// Fire does nothing while this is zero. Within this class, only Reload raises it.
    /// </summary>
    public int bulletsLeft;

    private float nextFireTime;
    /// <summary>
    /// Starts at -1 so that no frame matches it before the first shot.
    /// </summary>
    private int m_LastFrameShot = -1;

    public GameObject SledPuli_obj;

    public virtual void Start()
    {       
        if (SledPuli_obj)
        {
        }

        // Stops the particle systems at start so they play only when a shot fires them.
        if (hitParticles)
            hitParticles.Stop();
        if (PuliParticles)
            PuliParticles.Stop();
        if (DimokParticles)
            DimokParticles.Stop();

    }

    public virtual void LateUpdate()
    {
        if (muzzleFlash)
        {
            // The flash stays on only during the frame of the latest shot. On the next frame it
            // turns off and disables the component, which stops LateUpdate until FireOneShot
            // enables it again.
            if (m_LastFrameShot == Time.frameCount)
                muzzleFlash.enabled = true;
            else
            {
                muzzleFlash.enabled = false;
                enabled = false;
                if (GetComponent<AudioSource>())
                {

                }
            }
        }
    }

    public virtual void Fire()
    {
        if (bulletsLeft <= 0)
            return;

        // A backlog longer than one fire interval is dropped: the schedule restarts one frame in
        // the past rather than firing a burst.
        if (Time.time - fireRate > nextFireTime)
            nextFireTime = Time.time - Time.deltaTime;

        // Example with fireRate 0.05 and deltaTime 0.1: nextFireTime starts at t-0.1, which fires
        // a shot. It moves to t-0.05 and fires a second shot, then reaches t and the loop stops.
        // That gives two shots per frame.
        while (nextFireTime < Time.time && bulletsLeft > 0)
        {
            StartCoroutine(FireOneShot());
            nextFireTime += fireRate;
        }
    }

    public virtual System.Collections.IEnumerator FireOneShot()
    {
        if (SledPuli_obj)
            SledPuli_obj.GetComponent<Animation>().Play();

        if (PuliParticles)
            PuliParticles.Play();

        if (DimokParticles)
            DimokParticles.Play();


        if (soundShoot)
            GetComponent<AudioSource>().PlayOneShot(soundShoot, 1);

        Vector3 direction = transform.TransformDirection(Vector3.forward);
        RaycastHit hit;


        if (Physics.Raycast(transform.position, direction, out hit, range))
        {
            // A third of the hit distance, multiplied by deltaTime below, delays the impact
            // effect. For example, 30 units at 0.02 s per frame gives 10 × 0.02 = 0.2 s.
            float pDelta = hit.distance / 3;

            // A hit on a collider named like rootObj shows no surface particles. Force and damage
            // below still apply.
            if (hit.collider.name == rootObj.name)
            { 
            }
            else
            {
                if (hitParticles)
                {
                    hitParticles.transform.position = hit.point;
                    hitParticles.transform.rotation = Quaternion.FromToRotation(Vector3.forward, hit.normal);
                    yield return new WaitForSeconds(pDelta*Time.deltaTime);
                    hitParticles.Play();
                }
            }

            if (hit.collider)
            {
                if (hit.rigidbody)
                    hit.rigidbody.AddForceAtPosition(force * direction,hit.point);

                if (hit.collider)
                    hit.collider.SendMessageUpwards("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);


                // Only colliders with these exact names get the flesh effect and the impact sound.
                if (hit.collider.name == "QuadroCycle" || hit.collider.name == "Audience" || hit.collider.name == "Mishen"
                    || hit.collider.name == "my_zomb_tyrant" || hit.collider.name == "my_zombty_anime")
                {
                    if (hitParticlesZomb)
                    {                       
                        yield return new WaitForSeconds(pDelta * Time.deltaTime);
                        Instantiate(hitParticlesZomb, hit.point, Quaternion.FromToRotation(Vector3.forward, hit.normal));
                    }

                    if (soundShootPopadanie)
                        GetComponent<AudioSource>().PlayOneShot(soundShootPopadanie, 1);
                }

            }

        }
        


        // The bullet is used up only after any waits above. The clamp below keeps the count from
        // going under zero.
        bulletsLeft--;

        m_LastFrameShot = Time.frameCount;
        enabled = true;

        if (bulletsLeft < 0)
            bulletsLeft = 0;
    }

    public virtual System.Collections.IEnumerator Reload()
    {
        yield return new WaitForSeconds(reloadTime);

        if (soundReload)
            AudioSource.PlayClipAtPoint(soundReload, transform.position);

        if (clips > 0)
        {
            clips--;
            // The magazine is replaced, not topped up, so bullets still in it are lost. With no
            // clips left, the reload sound still plays but nothing refills.
            bulletsLeft = bulletsPerClip;
        }
    }

    public virtual int GetBulletsLeft()
    {
        return bulletsLeft;
    }
}
