/*
 * Drives an enemy soldier that either patrols four waypoints in a loop or stands still, and shoots
 * at its current target once that target is inside a range rolled at start. A coroutine rescans
 * once a second for visible colliders named "Zomby" and makes one of them the attack target; when
 * there is none, Update falls back to the object named "Drone". Each frame Update turns the
 * soldier toward the target or waypoint, advances the waypoint, lets SolderToMenEventManager
 * choose between shooting and moving, then moves forward by pSpeed. Action coroutines clear
 * pEnable while they run, so only one action starts at a time.
 */
using System;
using UnityEngine;
using System.Collections;
public class SOLDER_AI : MonoBehaviour
{
    //*Bool's*//
    public bool ifNotPatroll = false; //Если "True" солдаты не патрулируют
    public float hitPoints = 100.0f; //"Здоровье" солдата
    public bool ifWeaponAgresiv; //Не только нож но и лёгкое огнестрельное
    public ParticleSystem Particle_Pistol;
    /// <summary>
    /// Radius of 10 to 15 units, rolled once in Start; it is the scan sphere size and also the
    /// distance at which shooting starts.
    /// </summary>
    private float Dist_to_Target_Max;
//Войс//
    public Transform voice_auch; // Стон боли
	public Transform voice_interest; // Илнтерес к увиденному объекту
	public Transform voice_interest2; // Илнтерес к увиденному объекту
	public Transform voice_interest3; // Илнтерес к увиденному объекту
	public Transform voice_attack; // Звук атаки
	public Transform voice_destroy; // Звук смерти
//Fx//
	public Transform fx_attack; // Эффект удара
	public Transform fx_gethit; //Эффект получения урона
	public Transform fx_sethit; // Эффект получения SPHERE Collider
	public Transform fx_destroy; //Эффект смерти
    //Animations//
	public AnimationClip idleAnimation;
	public AnimationClip walkAnimation;
	public AnimationClip runAnimation;
	public AnimationClip hitAnimation;
	public AnimationClip attackAnimation;
	public AnimationClip uklonAnimation;
	public AnimationClip croachAnimation;
	public AnimationClip blockAnimation;
	public AnimationClip fearwalkAnimation;
	public AnimationClip destroyAnimation;

    public bool ifSportsmen;
	/// <summary>
	/// When true, Update aims at obj_Attaked; when false, it aims at the current waypoint, or at a
	/// fixed offset if the soldier does not patrol.
	/// </summary>
	private bool ifSeeToTargetAttack = true;
	/// <summary>
	/// Action lock: each action coroutine clears it for its duration, and SolderToMenEventManager
	/// starts nothing new while it is false.
	/// </summary>
	private bool pEnable = true;
	/// <summary>
	/// Cleared only by Destroy; this ends the scan loop and blocks any further actions.
	/// </summary>
	private bool ifAlive = true;
	public bool isFear = false;

    private float Dist_to_obj_Attack;
    /// <summary>
    /// Current attack target; Update replaces it with obj_Drone whenever it is missing or its
    /// collider is disabled.
    /// </summary>
    public GameObject obj_Attaked;
    public GameObject obj_Drone;
    public GameObject obj_Animate;

    private Transform target;
    private Transform LastTarget;
    private Vector3 targetPoint;
    public Transform target1;
	public Transform target2;
	public Transform target3;
	public Transform target4;

	//*AI of Waypoins*//?
	public float pSpeedWalk = 1.3f;
	public float pSpeedRun = 3.3f;
	private float pSpeed;
	public float pSpeedRotate;

	/// <summary>
	/// Index 1 to 4 of the waypoint being walked to; Start and ChangeTarget map it to target1
	/// through target4.
	/// </summary>
	public int pCurrentPoint = 1;

	private bool pContact;
	private float pTempDistance;
	/// <summary>
	/// Lets ChangeTarget fire only once per arrival; it is re-armed when the soldier is more than
	/// 0.75 units from the current target.
	/// </summary>
	private bool pFlag = true;
	public float pRandomMove;
	/// <summary>
	/// Rolled once in Start: a value below 0.2 makes RandomEventFearMove choose the slow fear walk,
	/// and a value above it chooses the run.
	/// </summary>
	public float pRandomMoveFear;
	
    public void Start()
    {
        // Looked up by name once; Update uses it as the fallback attack target.
        obj_Drone = GameObject.Find("Drone");
        // Starts the once-a-second proximity scan, which keeps itself going through
        // UpdateSphere_Out.
        StartCoroutine(UpdateSphere());
        pRandomMove = UnityEngine.Random.Range(0.0f,1.0f);
        pRandomMoveFear = UnityEngine.Random.Range(0.0f,1.0f);
        Dist_to_Target_Max = UnityEngine.Random.Range(10.0f,15.0f);
        //-------------```-----//
		obj_Animate.GetComponent<Animation>().AddClip(idleAnimation, "idle");
		obj_Animate.GetComponent<Animation>().AddClip(walkAnimation, "walk");
		obj_Animate.GetComponent<Animation>().AddClip(runAnimation, "run");
		obj_Animate.GetComponent<Animation>().AddClip(hitAnimation, "hit");
		obj_Animate.GetComponent<Animation>().AddClip(attackAnimation, "attack");
		obj_Animate.GetComponent<Animation>().AddClip(destroyAnimation, "destroy");
		obj_Animate.GetComponent<Animation>().AddClip(uklonAnimation, "uklon");
		obj_Animate.GetComponent<Animation>().AddClip(croachAnimation, "croach");
		obj_Animate.GetComponent<Animation>().AddClip(blockAnimation, "block");
		obj_Animate.GetComponent<Animation>().AddClip(fearwalkAnimation, "fearwalk");
		//-------------```-----//		
		pSpeed = pSpeedWalk;
		// target is assigned only when patrolling, because Update reads target.position only in
		// that case.
		if(!ifNotPatroll)
		if (pCurrentPoint == 1)
			target = target1;
		else if (pCurrentPoint == 2)
			target = target2;
		else if (pCurrentPoint == 3)
			target = target3;
		else if (pCurrentPoint == 4)
			target = target4;
    }
	
	/// <summary>
	/// Collects colliders within range, skips this soldier's own collider, and keeps a candidate
	/// only if a line cast toward it first strikes something named "Zomby"; the last such collider
	/// in the array becomes obj_Attaked.
	/// </summary>
	public IEnumerator UpdateSphere () {
		Collider[] colliders = Physics.OverlapSphere(transform.position, Dist_to_Target_Max);
		for (int i = 0; i < colliders.Length; i++) {
			if(colliders[i])
			{
				if(colliders[i].name == "Zomby")
				{
					if(colliders[i].GetComponent<Collider>()!= GetComponent<Collider>())
					{
					float PTempDist = Vector3.Distance (transform.position, colliders[i].transform.position);
					if(PTempDist < Dist_to_Target_Max)
					{
						RaycastHit hit;
						if (Physics.Linecast (transform.position, colliders[i].transform.position, out hit))
						{
							if (hit.collider.name == "Zomby")
							{
                                obj_Attaked=colliders[i].gameObject;

                                Debug.DrawLine(transform.position, colliders[i].transform.position, Color.yellow);
                                //-> Понимаем что это действительно противоположный отряд
							}
						}
					}
						
						
					}
				}			
			}
		}
		// After a one-second pause, UpdateSphere_Out starts a fresh scan coroutine instead of this
		// one looping in place.
		yield return new WaitForSeconds (1);
		UpdateSphere_Out();
	}
	
	public void UpdateSphere_Out()
	{
		// The chain of scans stops once Destroy clears ifAlive.
		if (ifAlive)
			StartCoroutine(UpdateSphere());
	}
    //Завершитель пришибленности
	public IEnumerator FearRespawn()
	{
        
        isFear = true;
        yield return new WaitForSeconds(10);
        //Finish
        isFear = false;
	}

    /// <summary>
    /// Stops the soldier and plays idle with pEnable cleared for one second; the movement methods
    /// call this instead of moving when pContact is set.
    /// </summary>
    public IEnumerator StopIfContact()
	{
		pEnable = false;
		ifSeeToTargetAttack= true;
		pSpeed = 0;
		pSpeedRotate = 6;
		obj_Animate.GetComponent<Animation>().CrossFade("idle", 0.5f);
		yield return new WaitForSeconds(1);
		pEnable = true;
	}
//Create & Start Functions//
    public void StartWalk()
	{
		if (!pContact) {
			ifSeeToTargetAttack = false;
			pSpeed = pSpeedWalk;
			pSpeedRotate = 2;
			obj_Animate.GetComponent<Animation>().CrossFade("walk", 0.2f);
		}
		else
		StartCoroutine(StopIfContact());
	}
	/// <summary>
	/// Works like StartWalk but at one third of walk speed, so 1.3 becomes about 0.43.
	/// </summary>
	public void FearWalk()
	{
		if (!pContact) {
			ifSeeToTargetAttack = false;
			pSpeed = pSpeedWalk/3;
			pSpeedRotate = 2;
			obj_Animate.GetComponent<Animation>().CrossFade("fearwalk", 0.2f);
		}
		else
		StartCoroutine(StopIfContact());
	}
	/// <summary>
	/// Unlike the movement methods, this keeps the soldier facing obj_Attaked while it stands
	/// still.
	/// </summary>
	public void StopMove()
	{
		ifSeeToTargetAttack = true;
		pSpeed = 0;
		pSpeedRotate = 6;
		obj_Animate.GetComponent<Animation>().CrossFade("idle", 0.5f);
	}

	public void StartRun()
	{
		if (!pContact)
		{
			ifSeeToTargetAttack = false;
			pSpeed = pSpeedRun;
			pSpeedRotate = 4;
			obj_Animate.GetComponent<Animation>().CrossFade("run", 0.2f);
		}
		else
		StartCoroutine(StopIfContact());
	}
	/// <summary>
	/// A run that keeps facing obj_Attaked instead of the waypoint.
	/// </summary>
	public void StartAgressiveSolderRun()
	{
		if (!pContact)
		{
			ifSeeToTargetAttack = true;
			pSpeed = pSpeedRun;
			pSpeedRotate = 4;
			obj_Animate.GetComponent<Animation>().CrossFade("run", 0.2f);
		}
		else
		StartCoroutine(StopIfContact());
	}

	/// <summary>
	/// Freezes the soldier for the length of the hit clip, spawns the pain sound and effect, and
	/// applies the damage; it then unlocks and starts the ten-second fear window.
	/// </summary>
	public IEnumerator GetHit(float damage)
	{
	    pEnable = false;
        ifSeeToTargetAttack = true;
		pSpeed = 0;
		pSpeedRotate = 4;
		obj_Animate.GetComponent<Animation>().CrossFade("hit", 0.2f);
		Instantiate(voice_auch, transform.position, transform.rotation);
		Instantiate(fx_gethit, transform.position, transform.rotation);
		//end anim hit//
		ApplyDamage(damage);
		//FearRespawnEvent//
		yield return new WaitForSeconds(obj_Animate.GetComponent<Animation>()["hit"].length);
        pEnable = true;
		StartCoroutine(FearRespawn());
	}
	/// <summary>
	/// Example: starting at 100 hit points with 30 damage per shot gives 70, 40, 10, then -20,
	/// which starts Destroy; the first check keeps later hits from starting Destroy again.
	/// </summary>
	public void ApplyDamage(float damage)
	{ 
	if (hitPoints <= 0) return;
	hitPoints -= damage;
	if (hitPoints <= 0) StartCoroutine(Destroy());
	}

	/// <summary>
	/// Melee attack: sends GetHit with 30 to the target and its children, and pushes a target that
	/// has a rigidbody with an impulse of 5 along the line from this soldier.
	/// </summary>
	public IEnumerator Attack () {
	pEnable = false;
	ifSeeToTargetAttack= true;
		pSpeed = 0;
		pSpeedRotate = 6;
		obj_Animate.GetComponent<Animation>().CrossFade("attack", 0.2f);
		Instantiate(voice_attack, transform.position, transform.rotation);
		obj_Attaked.BroadcastMessage ("GetHit", 30, SendMessageOptions.DontRequireReceiver);
		if (obj_Attaked.GetComponent<Rigidbody>()) {
		Vector3 direction = obj_Attaked.transform.position - transform.position;
		obj_Attaked.GetComponent<Rigidbody>().AddForceAtPosition (direction.normalized*5, transform.position, ForceMode.Impulse);
		}
		//anim attack stop
		yield return new WaitForSeconds(obj_Animate.GetComponent<Animation>()["attack"].length);
		pEnable = true;
	}
	/// <summary>
	/// Gunshot: waits 0.2 s into the attack animation before the sound and muzzle particles play,
	/// then deals the same 30 damage and impulse as Attack only when the roll is below 0.5.
	/// </summary>
	public IEnumerator GunShoot () {
        pEnable = false;
        ifSeeToTargetAttack= true;
		pSpeed = 0;
		pSpeedRotate = 10;
		obj_Animate.GetComponent<Animation>().CrossFade("attack", 0.2f);
		yield return new WaitForSeconds(0.2f);
		Instantiate(voice_attack, transform.position, transform.rotation);
		if(Particle_Pistol) Particle_Pistol.Play();
		float pRandomGunPopadanie = UnityEngine.Random.Range(0.0f,1.0f);
		if(pRandomGunPopadanie < 0.5f){
		obj_Attaked.BroadcastMessage ("GetHit", 30, SendMessageOptions.DontRequireReceiver);
		if (obj_Attaked.GetComponent<Rigidbody>()) {
		Vector3 direction = obj_Attaked.transform.position - transform.position;
		obj_Attaked.GetComponent<Rigidbody>().AddForceAtPosition (direction.normalized*5, transform.position, ForceMode.Impulse);}
		}
		// A random cooldown of 0.7 to 1.3 s keeps pEnable cleared, which spaces the shots apart.
		yield return new WaitForSeconds(UnityEngine.Random.Range(0.7f,1.3f));
        pEnable = true;
	}

	public IEnumerator Uklon () {
		pEnable = false;
        ifSeeToTargetAttack= true;
		pSpeed = 0;
		pSpeedRotate = 6;
		obj_Animate.GetComponent<Animation>().CrossFade("uklon", 0.2f);
		Instantiate(voice_interest, transform.position, transform.rotation);
		print("uklon");
		//anim attack stop
		yield return new WaitForSeconds(obj_Animate.GetComponent<Animation>()["uklon"].length);
		pEnable = true;
	}
	/// <summary>
	/// The only locked action that clears ifSeeToTargetAttack, so the soldier turns toward its
	/// waypoint while crouching.
	/// </summary>
	public IEnumerator Croach () {
		pEnable = false;
        ifSeeToTargetAttack= false;
		pSpeed = 0;
		pSpeedRotate = 6;
		obj_Animate.GetComponent<Animation>().CrossFade("croach", 0.2f);
		Instantiate(voice_interest2, transform.position, transform.rotation);
		print("croach");
		//anim attack stop
		yield return new WaitForSeconds(obj_Animate.GetComponent<Animation>()["croach"].length);
		pEnable = true;
	}
	public IEnumerator Block () {
	pEnable = false;
	ifSeeToTargetAttack= true;
		pSpeed = 0;
		pSpeedRotate = 6;
		obj_Animate.GetComponent<Animation>().CrossFade("block", 0.2f);
		Instantiate(voice_interest3, transform.position, transform.rotation);
		print("block");
		//anim attack stop
		yield return new WaitForSeconds(obj_Animate.GetComponent<Animation>()["block"].length);
		pEnable = true;
		}

	/// <summary>
	/// Disables this collider so that other soldiers targeting it fall back to the drone, lowers
	/// the death effect by 0.6 units, and removes the object after five seconds.
	/// </summary>
	public IEnumerator Destroy () {
		pEnable = false;
		ifAlive = false;
        ifSeeToTargetAttack = false;
		pSpeed = 0;
		pSpeedRotate = 0;
		obj_Animate.GetComponent<Animation>().CrossFade("destroy", 0.2f);
		Instantiate(voice_destroy, transform.position, transform.rotation);
		Transform fx = Instantiate(fx_destroy, transform.position, transform.rotation);
		Vector3 pVect = fx.position;
		pVect.y -= 0.6f;
		fx.position = pVect;
		gameObject.GetComponent<Collider>().enabled=false;

	    yield return new WaitForSeconds(5);
        pEnable = true;
		UnityEngine.Object.Destroy(gameObject);
	}
//Random Events//
	public void RandomEventFear()
	{
		// The integer overload of Range excludes the maximum, so this yields 1 to 5; with
		// ifWeaponAgresiv it yields 1 to 3, which leaves out dodge and crouch.
		int pRandomEvent = UnityEngine.Random.Range(1,6);
		if(ifWeaponAgresiv)
		pRandomEvent = UnityEngine.Random.Range(1,4);
		print(pRandomEvent);
		if(pRandomEvent==1)
		StartCoroutine(Attack());
		else
		if(pRandomEvent==2)
		StartCoroutine(Block());
		else
		if(pRandomEvent==3)
		StartCoroutine(GetHit(5));
		else
		if(pRandomEvent==4)
		StartCoroutine(Uklon());
		else
		if(pRandomEvent==5)
		StartCoroutine(Croach());
	}

	public void RandomEventFearMove()
	{
		// pRandomMoveFear is fixed for each soldier, so a given soldier always makes the same
		// choice here.
		if(pRandomMoveFear < 0.2f)
		FearWalk();
		else
		if(pRandomMoveFear > 0.2f)
		StartRun();
	}

	public void RandomEventFearGun()
	{
		StartCoroutine(GunShoot());
	}
	
	public void RandomEventMove()
	{
		if(ifSportsmen)
		StartRun();
		else
		StartWalk();
	}
	
	public void RandomEventIdle()
	{
		StopMove();
	}



    public void Update()
    {
    // Keeps obj_Attaked pointing at something for the rest of the frame when the scan found
    // nothing or the target's collider was switched off.
    if(!obj_Attaked){
    obj_Attaked=obj_Drone;
    }
    else
    if(!obj_Attaked.GetComponent<Collider>().enabled)
        obj_Attaked=obj_Drone;

        if (ifSeeToTargetAttack)
        targetPoint = obj_Attaked.transform.position;
        else
        if(!ifNotPatroll)
        targetPoint = target.position;
        else{
        // When the soldier neither patrols nor targets anything, it looks toward a point 5 units
        // over on both x and z, a fixed diagonal.
        targetPoint.x = transform.position.x + 5;
        targetPoint.y = transform.position.y;
        targetPoint.z = transform.position.z + 5;
        }
        Quaternion targetRotation = Quaternion.LookRotation(targetPoint - transform.position, Vector3.up);      
        transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime * pSpeedRotate);
		// Zeroing the quaternion's x and z parts leaves only rotation about the vertical axis, so
		// the soldier stays upright when its target is above or below it.
		Quaternion pRotation = transform.rotation;
		pRotation.x = 0;
		transform.rotation = pRotation;
		pRotation = transform.rotation;
		pRotation.z = 0;
		transform.rotation = pRotation;
		
		if(!ifNotPatroll)
		{
		pTempDistance = Vector3.Distance(transform.position, target.position);
		// Within one unit of the waypoint, the soldier advances to the next one once.
		if (pTempDistance < 1)
			{
				if(pFlag)
				{ChangeTarget();pFlag = false;}
			}
			if(pTempDistance > 0.75f)
				pFlag = true;
		}
		
		// The action is chosen before the move, so a speed set this frame takes effect at once.
		SolderToMenEventManager();
		// Moves along local forward at pSpeed units per second.
		transform.Translate(new Vector3(0,0,pSpeed)*Time.deltaTime);
    }

 public void SolderToMenEventManager()
    {
		// Within range and unlocked, a shot starts; because GunShoot clears pEnable, at most one
		// shot runs at a time. Out of range, patrolling soldiers move and stationary ones idle,
		// and the animation is re-faded on every unlocked frame.
		Dist_to_obj_Attack = Vector3.Distance(transform.position, obj_Attaked.transform.position);
        if (Dist_to_obj_Attack < Dist_to_Target_Max)
		{
			if (pEnable)
            {
			if (ifAlive)
			RandomEventFearGun();
			}			
        }
        else
        {
		if (pEnable)
            {
			if (ifAlive)
				if(!ifNotPatroll)
				RandomEventMove();
				else
				RandomEventIdle();
		}}
	}

    /// <summary>
    /// Cycles the waypoints 1, 2, 3, 4, then back to 1: at 4 the index is set to 0 so that the
    /// shared increment brings it back to 1. LastTarget records the waypoint just left.
    /// </summary>
    public void ChangeTarget(){

        if (pCurrentPoint == 1) {
            target = target2;
            LastTarget = target1;
        }
        else
        if (pCurrentPoint == 2) {
            target = target3;
            LastTarget = target2;
        }
        else
        if (pCurrentPoint == 3) {
            target = target4;
            LastTarget = target3;
        }
        else
        if (pCurrentPoint == 4) {
            target = target1;
            LastTarget = target4;
            pCurrentPoint = 0;
            }
            pCurrentPoint += 1;
    }
}
