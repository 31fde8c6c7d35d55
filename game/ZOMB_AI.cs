/*
 * Drives one zombie. On Start it registers its animation clips and plays a start clip. It also
 * launches self-restarting coroutines that rescan the surroundings every half second, check for a
 * drop below every quarter second, move an idle target every three seconds and play idle sounds.
 * Each frame, Update steers toward the current victim, the next patrol waypoint or the idle
 * target, and picks run, attack, walk or idle from distance bands; contact flags from the scan
 * replace this with a fixed turn. The pEnable flag blocks new choices while a timed action
 * coroutine runs, and death goes through Destroy or DestroyRagdoll, which notify the generator and
 * a named checkpoint object before Remove.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ZOMB_AI : MonoBehaviour
{
	public Transform fx_coin_bonus;
	public Transform Point_Ray_Left_obj; // точка для луча сканирования слева
	public Transform Point_Ray_Right_obj;
	public int pRotContactRay = 35; //количество градусов при столкновении
	public LayerMask Layer; //Слой по которму будет производиться сканирование всех обьектов

	/// <summary>
	/// Helper object created in Start with its own collider. It stands in as obj_Attaked and as the
	/// walk goal when there is no victim, and Remove destroys it because it is not a child of the
	/// zombie.
	/// </summary>
	GameObject IdleTargetObj;
	/// <summary>
	/// Rolled once in Start from 0 to 100; ApplyDamage uses it to pick the animated death (50 or
	/// less) or the instant ragdoll.
	/// </summary>
	float RandRot;	

	Transform ContactTrans; //обьект с которым столкнулась жертва
	bool ifContactToZomb; //если столкновение с другим зомбаком
	bool ifContactToBuild; //если столкновение со строением
	bool pLastRotLeft; // the last one-sided turn, kept for both rays hitting
	GameObject objGenerator;

	/// <summary>
	/// When set, target1–target4 are ignored and, with no victim, the zombie heads for
	/// IdleTargetObj or stands idle instead of patrolling.
	/// </summary>
	public bool ifNotPatroll;

	/// <summary>
	/// Cleared while a timed action coroutine runs; ZombToMenEventManager starts a new run, attack,
	/// walk or idle only while it is true.
	/// </summary>
	bool pEnable = true;
	/// <summary>
	/// Cleared on death; the scan and height-check loops stop restarting once it is false, and
	/// Update stops calling ZombToMenEventManager.
	/// </summary>
	bool ifAlive = true;

	public float hitPoints = 100.0f; // The transform's default hit points
	public float Dist_to_Target_Max = 15; // Дистанция на которой угадывается атакуйщая жертва

	public Transform voice_idle;
	public Transform voice_auch;
	public Transform voice_interest;
	public Transform voice_interest2;
	public Transform voice_interest3;
	public Transform voice_attack;
	public Transform voice_destroy;
	public Transform voice_destroy_car;
	
	public Transform fx_attack;
	public Transform fx_gethit;
	public Transform fx_sethit;
	public Transform fx_destroy;
	public Transform ObjRagdoll;
	public Transform fx_after_destroy;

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
	public AnimationClip destroyAnimation2;
	public AnimationClip destroyAnimation3;
	public AnimationClip startAnimation;
	public AnimationClip undergoundAnimation;
	
	/// <summary>
	/// True steers toward obj_Attaked; false steers toward the waypoint or idle target. StartWalk,
	/// Croach and the death methods clear it, and the other actions set it.
	/// </summary>
	bool ifSeeToTargetAttack = true; //если виден таргет в атаку	
	float Dist_to_obj_Attack; //дистанция до жертвы		
	float Dist_Y_to_obj_Attack; //дистанция по высоте до жертвы

	public GameObject obj_Attaked; //Обьект на который нападает
	public GameObject obj_Animate;	
	
	Transform target;
	Transform LastTarget;
	// Позиция таргета к которому идет считывается в этом векторе
	private Vector3 targetPoint;

	public Transform target1;
	public Transform target2;
	public Transform target3;
	public Transform target4;

	public float pSpeedWalk = 1.3f;
	public float pSpeedRun = 3.3f;	
	
	float pSpeed;
	/// <summary>
	/// Turn rate used as the Slerp factor per second; each action sets it, and the start and death
	/// set it to 0.
	/// </summary>
	public float pSpeedRotate;
	
	public int pCurrentPoint = 1; // текущая точка маршрута
	/// <summary>
	/// Waypoint-switch latch used in Update, so one arrival advances the route only once.
	/// </summary>
	bool pFlag = true;	

	/// <summary>
	/// Written each frame by ZombToMenEventManager and true only while the victim is inside the
	/// attack band. Attack reads it half a second into the swing to decide whether the blow lands.
	/// </summary>
	public bool pCheckDist;

	/// <summary>
	/// Name of an object that is sent Detonate on death; empty means none.
	/// </summary>
	public string CheckPointObjname;

	public IEnumerator Start()
	{
		// The spawn effect reuses fx_after_destroy, raised half a unit above the feet.
		Transform fx_start = Instantiate(fx_after_destroy, transform.position, transform.rotation);
		Vector3 fx_startPos = fx_start.position;
		fx_startPos.y = fx_startPos.y + 0.5f;
		fx_start.position = fx_startPos;
		
		IdleTargetObj = new GameObject("IdleTargetObj");
		// Layer 2 is Unity's built-in Ignore Raycast layer, so raycasts and linecasts without an
		// explicit mask pass through this helper.
		IdleTargetObj.layer = 2;
		IdleTargetObj.AddComponent<BoxCollider>();
		IdleTargetObj.transform.position = gameObject.transform.position;
		
		// May be null; the death code notifies the generator only when it was found.
		objGenerator = GameObject.Find ("Zomby_Generator");
		
		StartCoroutine(UpdateIdleTarget()); 
		
		// The zombie starts with no victim; UpdateSphere replaces this once a scan sees one.
		obj_Attaked = IdleTargetObj;
		
		RandRot = Random.Range(0f, 100f);
		
		// Clips are registered under the short names that the CrossFade calls and length lookups
		// below use, so renaming a key here breaks those calls.
		obj_Animate.GetComponent<Animation>().AddClip(idleAnimation, "idle");
		obj_Animate.GetComponent<Animation>().AddClip(walkAnimation, "walk");
		obj_Animate.GetComponent<Animation>().AddClip(runAnimation, "run");
		obj_Animate.GetComponent<Animation>().AddClip(hitAnimation, "hit");
		obj_Animate.GetComponent<Animation>().AddClip(attackAnimation, "attack");
		
		obj_Animate.GetComponent<Animation>().AddClip(destroyAnimation, "destroy");
		obj_Animate.GetComponent<Animation>().AddClip(destroyAnimation2, "destroy2");
		obj_Animate.GetComponent<Animation>().AddClip(destroyAnimation3, "destroy3");
		
		obj_Animate.GetComponent<Animation>().AddClip(startAnimation, "start");	
		obj_Animate.GetComponent<Animation>().AddClip(undergoundAnimation, "undergound");	
		
		StartCoroutine(UpdateRayVisota());
		
		pSpeed = pSpeedWalk;
		
		if(!ifNotPatroll)
		{		
			// Picks the waypoint matching the inspector value of pCurrentPoint, so a zombie can
			// join its route at any of the four points.
			if(pCurrentPoint == 1)
				target = target1;
			else if(pCurrentPoint == 2)			
				target = target2;
			else if(pCurrentPoint == 3)		
				target = target3;
			else if(pCurrentPoint == 4)
				target = target4;				
		}
		
		StartCoroutine(IdleSoundZomb());		
		
		//анимация старт ставиться на таймер и обьект не отключается не движется
		StartCoroutine(StartZomb()); 
		// Scanning begins after a fixed three seconds, independent of the start clip's length, so
		// no victim is picked during that time.
		yield return new WaitForSeconds(3);
		
		StartCoroutine(UpdateSphere());
	}
	
	/// <summary>
	/// Keeps pEnable false for the length of the start clip, with speed and turn rate at zero, so
	/// Update cannot begin another action until it ends.
	/// </summary>
	public IEnumerator StartZomb()
	{
		pEnable = false;
		pSpeed = 0;
		pSpeedRotate = 0;	
		
		obj_Animate.GetComponent<Animation>().CrossFade("start", 0.2f);	
		yield return new WaitForSeconds(obj_Animate.GetComponent<Animation>()["start"].length);	

		pEnable = true;
	}
	
	public IEnumerator UpdateIdleTarget()
	{
		// Places the idle target at a random x and z offset from the zombie with y at 0. It moves
		// each cycle, so a wandering zombie keeps changing its goal.
		IdleTargetObj.transform.position = new Vector3 (gameObject.transform.position.x + Random.Range(Random.Range(-1000,-2000), Random.Range(1000,2000)), 0, gameObject.transform.position.z + Random.Range(Random.Range(-1000,-2000), Random.Range(1000,2000)));		
		
		// Random.Range with equal integer bounds returns that bound, so each cycle lasts exactly 3
		// seconds.
		yield return new WaitForSeconds(Random.Range(3,3));
		// Each cycle restarts as a new coroutine. This loop has no alive check and ends only when
		// the object is destroyed.
		UpdateIdleTargetOut();
	}
	public void UpdateIdleTargetOut()
	{
		StartCoroutine(UpdateIdleTarget());
	}
	
	/// <summary>
	/// Every 0.25 s casts straight down. If the first surface below is more than 3 units away, the
	/// zombie is treated as fallen and killed as a ragdoll; with nothing below at all it is left
	/// alone.
	/// </summary>
	public IEnumerator UpdateRayVisota()
	{
	RaycastHit  hitVisota = new RaycastHit();
	Ray downRay = new Ray(transform.position, -Vector3.up);
	
	if (Physics.Raycast(downRay,out hitVisota)) 
		
		if(hitVisota.distance > 3)
		{
			// DestroyRagdoll tells the spawner of the death.
			DestroyRagdoll();
			
		}
	yield return new WaitForSeconds(0.25f);
	UpdateRayVisota_Out();
	}
	
	public void UpdateRayVisota_Out()
	{
	// Ends the loop after death, so a dying zombie does not reach DestroyRagdoll again from here.
	if(ifAlive == false)
		return;
	
	StartCoroutine(UpdateRayVisota());
	}
	
	/// <summary>
	/// Spawns the ragdoll at the zombie's position and copies the animated pose onto it, so the
	/// body falls from the pose it died in.
	/// </summary>
	public void AddRagdoll()
	{
		Transform ragdoll = Instantiate(ObjRagdoll, transform.position, transform.rotation);
		CopyTransformsRecurse(obj_Animate.transform, ragdoll);
	}
	
	/// <summary>
	/// Walks the ragdoll hierarchy and, for each child, looks for a direct child of the same name
	/// in the source. Matching bones take the source's world position and rotation; unmatched ones
	/// and their subtrees are skipped.
	/// </summary>
	public static void CopyTransformsRecurse(Transform src, Transform dst)
	{
		dst.position = src.position;
		dst.rotation = src.rotation;
		
		foreach (Transform child in dst)
		{
			Transform curSrc = src.Find(child.name);
			
			if (curSrc)
			{
				CopyTransformsRecurse(curSrc, child);
			}
		}
	}
	
	
	public IEnumerator UpdateSphere()
	{ 
	// The scan picks obj_Attaked from visible people or drones, kills the zombie on a close car
	// and sets ifContactToZomb for a neighbour within a metre. The two side linecasts after the
	// loop then set ifContactToBuild.
	Collider[] colliders = Physics.OverlapSphere(transform.position, Dist_to_Target_Max, Layer);
	// тут все объекты которые найдены в сфере с радиусом Dist_to_Target_Max	
	ifContactToZomb = false;
	
		for(int i =0; i < colliders.Length; i++) // перем тут только объекты которые именно колидеры
		{
			// Skips destroyed entries and the zombie's own collider.
			if(!colliders[i] || colliders[i].GetComponent<Collider>() == GetComponent<Collider>()) //если этот объект перестал быть колидером то скипаем
			continue;			
					
			float PTempDist = Vector3.Distance(transform.position, colliders[i].transform.position); //дистанция до объекта
				
			// A car within 2 units kills the zombie at once as a ragdoll and plays the car sound.
			if(colliders[i].name.Contains("Mobile_Car"))
			if(PTempDist < 2)
			{	
			DestroyRagdoll();					
			Instantiate(voice_destroy_car, transform.position, transform.rotation);
			}	
			
			// Victims are chosen only while no contact flag is set, and ifContactToBuild here
			// still holds the previous scan's result. The linecast has no mask, so the first
			// collider it meets decides: a person or drone becomes obj_Attaked, and anything else
			// resets it to IdleTargetObj. Later entries overwrite earlier ones, so the last
			// candidate processed wins.
			if(colliders[i].name.Contains("Men") || colliders[i].name.Contains("Women") || colliders[i].name.Contains("Drone"))
			{			
			if(ifContactToZomb == false && ifContactToBuild == false)
			if(PTempDist < Dist_to_Target_Max) //дистанция до объекта
			{				
			RaycastHit hit2 = new RaycastHit(); 	
								
				if (Physics.Linecast (transform.position, colliders[i].transform.position,	out hit2)) //проекция луча до цели и если сталкивается				
				if(hit2.collider.name.Contains("Drone") || hit2.collider.name.Contains("Men") || hit2.collider.name.Contains("Women") && hit2.collider != GetComponent<Collider>())
				{	
					obj_Attaked = hit2.collider.gameObject;
					Debug.DrawLine (transform.position, hit2.collider.transform.position, Color.yellow);					
				} 
				else obj_Attaked = IdleTargetObj;				
			}
			}
			
			// Cleared before the loop, so any Zomby entry within a metre keeps the flag set.
			if(colliders[i].name.Contains("Zomby"))
			if(PTempDist < 1)
			{	
				ContactTrans = colliders[i].transform;				
				Debug.DrawLine (transform.position, ContactTrans.position, Color.green);
				
				ifContactToZomb = true;
				
				// Faces opposite the neighbour's heading: a neighbour at yaw 30 gives this zombie
				// yaw 210.
				transform.rotation = Quaternion.AngleAxis( ContactTrans.eulerAngles.y + 180, Vector3.up);	
			}
		}
		
	RaycastHit hitRayLeft = new RaycastHit(); 	
	RaycastHit hitRayRight = new RaycastHit(); 	
		
			// Only the left ray is blocked. A creature or car there does not count as an obstacle;
			// anything else sets a building contact with a turn of +35 and remembers the left
			// side.
			if(Physics.Linecast (transform.position, Point_Ray_Left_obj.position,out hitRayLeft,Layer) && !Physics.Linecast (transform.position, Point_Ray_Right_obj.position, out hitRayRight,Layer))	
			{
				Debug.DrawLine (transform.position, Point_Ray_Left_obj.position, Color.red);
				
				if(hitRayLeft.collider.name.Contains("Zomby") || hitRayLeft.collider.name.Contains("Men") || hitRayLeft.collider.name.Contains("Women") || hitRayLeft.collider.name.Contains("Mobile_Car"))
					ifContactToBuild = false;
				else
				{
					ifContactToBuild = true;
					pRotContactRay = 35;
					pLastRotLeft = true;
				}					
			}
			else if(!Physics.Linecast (transform.position, Point_Ray_Left_obj.position, out hitRayLeft, Layer) && Physics.Linecast (transform.position, Point_Ray_Right_obj.position, out hitRayRight, Layer))
			{
				Debug.DrawLine (transform.position, Point_Ray_Right_obj.position, Color.red);	
						
				if(hitRayRight.collider.name.Contains("Zomby") || hitRayRight.collider.name.Contains("Men") || hitRayRight.collider.name.Contains("Women") || hitRayRight.collider.name.Contains("Mobile_Car"))
					ifContactToBuild = false;
				else
				{
					ifContactToBuild = true;
					pRotContactRay = -35;
					pLastRotLeft = false;
				}			
			}
			else if(Physics.Linecast (transform.position, Point_Ray_Left_obj.position, out hitRayLeft, Layer) && Physics.Linecast (transform.position, Point_Ray_Right_obj.position, out hitRayRight, Layer))		
					
			{
			Debug.DrawLine (transform.position, Point_Ray_Left_obj.position, Color.red);	
			Debug.DrawLine (transform.position, Point_Ray_Right_obj.position, Color.red);	
			
			if(hitRayLeft.collider.name.Contains("Zomby") || hitRayLeft.collider.name.Contains("Men") || hitRayLeft.collider.name.Contains("Women") || 
			hitRayRight.collider.name.Contains("Zomby") || hitRayRight.collider.name.Contains("Men") || hitRayRight.collider.name.Contains("Women") ||  
			hitRayLeft.collider.name.Contains("Mobile_Car") || hitRayRight.collider.name.Contains("Mobile_Car"))
					ifContactToBuild = false;
			else
				{
					ifContactToBuild = true;
					
					if(pLastRotLeft == true)
					pRotContactRay = 35;
					else pRotContactRay = -35;
					
					if(hitRayLeft.collider.name.Contains("Build_") && hitRayRight.collider.name.Contains("Build_"))
					{
					Debug.DrawLine (transform.position, hitRayLeft.point, Color.white);	
					Debug.DrawLine (transform.position, hitRayRight.point, Color.white);
					
					Instantiate(fx_after_destroy, hitRayRight.point, transform.rotation);					
					}
				}							
			}
			else ifContactToBuild = false;	


		// Rescans every half second; UpdateSphere_Out stops the loop once ifAlive is false.
		yield return new WaitForSeconds(0.5f);		

		UpdateSphere_Out();
	}
	
	public void UpdateSphere_Out()
	{
	if(ifAlive == false)
		return;
		
	StartCoroutine(UpdateSphere());
	}
	
	
	/// <summary>
	/// Holds still in idle for one second, still turning toward obj_Attaked, with new actions
	/// blocked.
	/// </summary>
	public IEnumerator StopIfContact()
	{
		pEnable = false;
		ifSeeToTargetAttack = true;
		pSpeed = 0;
		pSpeedRotate = 6;
		
		obj_Animate.GetComponent<Animation>().CrossFade("idle", 0.2f);	
		
		yield return new WaitForSeconds(1);		
		
		pEnable = true;
	}
	
	/// <summary>
	/// Walk speed and turn rate 6, steering toward the waypoint or idle target. The manager calls
	/// this every frame when no other band applies.
	/// </summary>
	public void StartWalk()
	{
		ifSeeToTargetAttack = false;
		
		pSpeed = pSpeedWalk;		
		pSpeedRotate = 6;
		
		obj_Animate.GetComponent<Animation>().CrossFade("walk", 0.2f);			
	}
	
	/// <summary>
	/// Standing variant for non-patrolling zombies: speed 0, still turning to face obj_Attaked.
	/// </summary>
	public void StopMove()
	{
		ifSeeToTargetAttack = true;
		
		pSpeed = 0;		
		pSpeedRotate = 6;
		
		obj_Animate.GetComponent<Animation>().CrossFade("idle", 0.2f);			
	}
	
	public IEnumerator IdleSoundZomb()
	{
		// The integer Range excludes its maximum, so a sound plays every 3 or 4 seconds. The loop
		// keeps running during the death delay but plays nothing once ifAlive is false.
		yield return new WaitForSeconds(Random.Range(3,5));
		
		if(ifAlive == true)
		{
		Instantiate(voice_idle, transform.position, transform.rotation);
		}
		
		IdleSoundZombOut();	
	}
	
	public void IdleSoundZombOut()
	{
	StartCoroutine(IdleSoundZomb());
	}
	
	/// <summary>
	/// Chase mode: run speed with a slower turn rate of 4, aimed at obj_Attaked.
	/// </summary>
	public void StartAgressiveZombRun()
	{
		ifSeeToTargetAttack = true;
		
		pSpeed = pSpeedRun;	
		pSpeedRotate = 4;
		
		obj_Animate.GetComponent<Animation>().CrossFade("run", 0.2f);		
	}	
	
	/// <summary>
	/// Blocks new actions for the hit clip's length, plays the hit sound and effect, then applies
	/// damage; if that kills the zombie, the death code runs before this coroutine resumes.
	/// </summary>
	public IEnumerator GetHit (float damage)
	{
		pEnable = false;
		
		ifSeeToTargetAttack = true;
		
		pSpeed = 0;
		pSpeedRotate = 4;
		
		obj_Animate.GetComponent<Animation>().CrossFade("hit", 0.2f);
		
		Instantiate(voice_auch, transform.position, transform.rotation);
		Instantiate(fx_gethit, transform.position, transform.rotation);		

		ApplyDamage(damage);
		
		yield return new WaitForSeconds(obj_Animate.GetComponent<Animation>()["hit"].length);
		
		pEnable = true;	
	}
	
	/// <summary>
	/// Hits are ignored once hit points are at or below zero, so a zombie dies only once. Example:
	/// 100 points at 30 per blow leaves 10 after three blows; the fourth brings -20 and RandRot
	/// picks the death.
	/// </summary>
	public void ApplyDamage (float damage){
		
		if (hitPoints <= 0.0f)
			return;
		
		hitPoints -= damage;
		
		if (hitPoints <= 0)
		{
			if(RandRot <= 50)			
			StartCoroutine(Destroy());							
			else				
			DestroyRagdoll();		
		}	
	}
	
	/// <summary>
	/// Sends ChangeTarget with this zombie to the victim, then swings. Half a second in, it applies
	/// 30 damage and a 5-unit impulse away from the zombie only if pCheckDist shows the victim is
	/// still in reach. After the rest of the clip it idles 0, 1 or 2 more seconds before pEnable is
	/// set again.
	/// </summary>
	public IEnumerator Attack()
	{
		pEnable = false;
		
		ifSeeToTargetAttack = true;
		
		pSpeed = 0;
		pSpeedRotate = 6;
		
		obj_Attaked.BroadcastMessage("ChangeTarget", gameObject, SendMessageOptions.DontRequireReceiver);
		
		obj_Animate.GetComponent<Animation>().CrossFade("attack", 0.2f);		
		Instantiate(voice_attack, transform.position, transform.rotation);
		
		yield return new WaitForSeconds(0.5f);	
			
		if(pCheckDist)	
		{		
		obj_Attaked.BroadcastMessage("GetHit",30,SendMessageOptions.DontRequireReceiver);	

		if(obj_Attaked.GetComponent<Rigidbody>())
		{
		Vector3 direction = obj_Attaked.transform.position - transform.position; direction.Normalize();
		obj_Attaked.GetComponent<Rigidbody>().AddForceAtPosition( direction * 5, transform.position, ForceMode.Impulse);
		}		
		}
				
		// The 0.5 s already waited is subtracted, so the swing lasts the clip's length in total.
		yield return new WaitForSeconds(obj_Animate.GetComponent<Animation>()["attack"].length - 0.5f);
		obj_Animate.GetComponent<Animation>().CrossFade("idle", 0.1f);
		
		yield return new WaitForSeconds(Random.Range(0,3));
		pEnable = true;	
	}
	
	/// <summary>
	/// Names are compared exactly here, unlike the Contains checks in the scan. Against a Drone,
	/// Range(1,3) yields 1 or 2, giving an attack or 10 damage to itself. Men and Women are always
	/// attacked, and other names do nothing.
	/// </summary>
	public void AttackOrGetHit()
	{
		if(obj_Attaked.name == "Drone") //и атака и ран
		{		
			int pRandAction = Random.Range(1,3);
			
			if(pRandAction == 1)		
			StartCoroutine(Attack());
			else
			if(pRandAction == 2)		
			StartCoroutine(GetHit( 10));	
			
		} else
		if(obj_Attaked.name == "Men" || obj_Attaked.name == "Women")//только атака
		{
			StartCoroutine(Attack());	
		}	
	}

	/// <summary>
	/// Stops, plays voice_interest2 and blocks new actions for the length of the croach clip.
	/// </summary>
	public IEnumerator Croach()
	{
		pEnable = false;
		
		ifSeeToTargetAttack = false;
		
		pSpeed = 0;
		pSpeedRotate = 6;
		
		obj_Animate.GetComponent<Animation>().CrossFade("croach", 0.2f);		
		Instantiate(voice_interest2, transform.position, transform.rotation);
		
		print("croach");
			
		yield return new WaitForSeconds(obj_Animate.GetComponent<Animation>()["croach"].length);	
		
		pEnable = true;	
	}
	
	/// <summary>
	/// Animated death. Clearing ifAlive stops the loops, and disabling the collider makes code that
	/// checks obj_Attaked's collider, as Update here does, drop this zombie. It then notifies the
	/// generator and checkpoint, waits 5 s, plays the sink clip if there is one, spawns
	/// fx_after_destroy and a coin, and removes the object 2 s later.
	/// </summary>
	public IEnumerator Destroy(){
		pEnable = false;
		ifAlive = false;
		ifSeeToTargetAttack = false;
		
		pSpeed = 0;
		pSpeedRotate = 0;
		
		// The integer Range leaves out its maximum, so this is 1, 2 or 3.
		int pRand = Random.Range(1, 4);
		
		if(pRand == 1)
		obj_Animate.GetComponent<Animation>().CrossFade("destroy", 0.2f);
		else
		if(pRand == 2)
		obj_Animate.GetComponent<Animation>().CrossFade("destroy3", 0.2f);
		else
		if(pRand == 3)
		obj_Animate.GetComponent<Animation>().CrossFade("destroy2", 0.2f);		
		
		Instantiate(voice_destroy, transform.position, transform.rotation);		
		Transform fx = Instantiate(fx_destroy, transform.position, transform.rotation);	
		Vector3 fxPos = fx.position;
		fxPos.y = fxPos.y -  0.65f;
		fx.position = fxPos;
		
		gameObject.GetComponent<Collider>().enabled = false;
		
		if(objGenerator)
		{
			// RequireReceiver makes Unity log an error if nothing on the generator handles these
			// messages.
			objGenerator.BroadcastMessage("Zomb_Count_Update", false, SendMessageOptions.RequireReceiver);
			objGenerator.BroadcastMessage("Zomb_Count_Kill_Update", true, SendMessageOptions.RequireReceiver);
		}
		
		if (!string.IsNullOrEmpty(CheckPointObjname)) GameObject.Find(CheckPointObjname).BroadcastMessage("Detonate");	
		
		yield return new WaitForSeconds(5);

		if(undergoundAnimation)
		obj_Animate.GetComponent<Animation>().CrossFade("undergound", 0.2f);		
		
		Transform fx_after = Instantiate(fx_after_destroy, transform.position, transform.rotation);
		Vector3 fx_afterPos = fx_after.position;
		fx_afterPos.y =  fx_afterPos.y +  0.5f;
		fx_after.position = fx_afterPos;
		
		Transform fx_coin = Instantiate(fx_coin_bonus, transform.position, transform.rotation);
		// The coin is renamed so other code can find it by the name Coin_Bonus.
		fx_coin.name = "Coin_Bonus";
		Vector3 fx_coinPos = fx_coin.position;
		fx_coinPos.y = fx_coinPos.y + 1;
		fx_coin.position = fx_coinPos;
		
		yield return new WaitForSeconds(2);
		Remove();
		pEnable = true;
	}
	
	public void DestroyRagdoll(){
		// A zombie dies once, however many cars reach it in one scan.
		if(ifAlive == false)
			return;
		// Instant death: the same bookkeeping as Destroy, but the ragdoll replaces the body in
		// this same call instead of after a delay.
		pEnable = false;
		ifAlive = false;
		ifSeeToTargetAttack = false;
		
		pSpeed = 0;
		pSpeedRotate = 0;	
		
		Instantiate(voice_destroy, transform.position, transform.rotation);		
			
		gameObject.GetComponent<Collider>().enabled = false;
		
		if(objGenerator)
		{
			objGenerator.BroadcastMessage("Zomb_Count_Update", false, SendMessageOptions.RequireReceiver);
			objGenerator.BroadcastMessage("Zomb_Count_Kill_Update", true, SendMessageOptions.RequireReceiver);
		}
		
		if (!string.IsNullOrEmpty(CheckPointObjname)) GameObject.Find(CheckPointObjname).BroadcastMessage("Detonate");	
		
		// The pose is copied before Remove, so the ragdoll starts from the current frame.
		AddRagdoll();
		
		Remove();
		
		pEnable = true;
	}
	
	
	public void Remove()
	{
		// IdleTargetObj is a separate scene object, so it must be destroyed here or it would
		// outlive the zombie.
		Destroy(IdleTargetObj);
		Destroy(gameObject);
	}
	
	void RandomEventMove()
	{
		StartWalk();
	}
	
	void RandomEventIdle()
	{
		StopMove();
	}
	
	void Update() 
	{		
		// Falls back to the idle target when the victim was destroyed or its collider was disabled
		// by death.
		if(!obj_Attaked) //Если цели больше нет то переходим к треку патроля
		obj_Attaked = IdleTargetObj;
		else
		if(obj_Attaked.GetComponent<Collider>().enabled == false) //если цель не найдена		
		obj_Attaked = IdleTargetObj;			
				
		// Route advance runs only without contact. Within 1 unit of the waypoint with the latch
		// armed, the route switches once and the latch disarms; it rearms beyond 0.75. Example: at
		// 0.9 from target2 the goal becomes target3, which is usually far off, so the next frame
		// rearms.
		if(!ifNotPatroll && !ifContactToZomb && !ifContactToBuild)
		{
			float PTempDist = Vector3.Distance(transform.position, target.position);
			if(PTempDist < 1)
			if(pFlag == true)
			{
				ChangeTarget();			
				pFlag = false;
			}			
			
			if(PTempDist > 0.75f)
			if(pFlag == false)		
			pFlag = true;
		}
		
		if(ifAlive)
		ZombToMenEventManager();
	}
	
	public void ZombToMenEventManager()
	{
		if(!ifContactToZomb && !ifContactToBuild)
		{
			
		// targetPoint is the point the zombie turns toward; ifSeeToTargetAttack decides between
		// the victim and the route or idle goal.
		if(ifSeeToTargetAttack == true)
		targetPoint = obj_Attaked.transform.position;
		else
			
		if(!ifNotPatroll)
		targetPoint = target.position;
		else targetPoint = IdleTargetObj.transform.position;
		
		// Distances are always measured to obj_Attaked, even while steering elsewhere, so the
		// action choice follows the victim or idle target and not the waypoint.
		Dist_to_obj_Attack = Vector3.Distance(transform.position, obj_Attaked.transform.position);	
		Dist_Y_to_obj_Attack = Mathf.Abs(obj_Attaked.transform.position.y - transform.position.y);
		
		// Slerp by deltaTime times the rate turns part of the way each frame. The x and z
		// quaternion parts are then set to zero, leaving only the turn about the vertical axis.
		Quaternion targetRotation = Quaternion.LookRotation(targetPoint - transform.position, Vector3.up);
		transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime * pSpeedRotate);
		Quaternion pRot = transform.rotation;
		pRot.x = 0;
		transform.rotation = pRot;
		pRot = transform.rotation;
		pRot.z = 0;
		transform.rotation = pRot;
		// Moves forward along its own facing at pSpeed units per second.
		transform.Translate(new Vector3(0, 0, pSpeed) * Time.deltaTime, Space.Self);
		
		
		// Bands: between 1.5 and Dist_to_Target_Max with a height gap under 2.2 runs; under 1.5
		// with a height gap under 1.2 attacks; anything else walks or idles. With the default 15,
		// a victim 10 away and 1 unit higher triggers the run; at exactly 1.5 neither band
		// matches, so the zombie walks.
		if(Dist_to_obj_Attack > 1.5f && Dist_to_obj_Attack < Dist_to_Target_Max && Dist_Y_to_obj_Attack < 2.2f)//тут прописыается радиус обнаружения жертвы		 
		{
			pCheckDist = false;
			
			if(pEnable == true) // Бежим по агро медленно			
			if(ifAlive == true)			
			StartAgressiveZombRun();				
		}		
		
		else 

		if(Dist_to_obj_Attack < 1.5f && Dist_to_obj_Attack < Dist_to_Target_Max && Dist_Y_to_obj_Attack < 1.2f)		
		{
			pCheckDist = true;
			
			if(pEnable == true)
			if(ifAlive == true)
			StartCoroutine(Attack());
		} 
		else 
		{
		pCheckDist = false;
		
			if(pEnable == true)
			if(ifAlive == true)
			if(!ifNotPatroll)
			RandomEventMove();
			else RandomEventIdle();
		}
		} 
		else 
		{
			// With zombie or building contact, the zombie walks forward while turning
			// pRotContactRay times 5 degrees per second (175 for the default 35), whatever pEnable
			// is.
			RandomEventMove();
			transform.Translate(new Vector3(0, 0, pSpeed) * Time.deltaTime, Space.Self);			
			transform.Rotate(Vector3.up * Time.deltaTime * pRotContactRay * 5, Space.Self);
		}
	}

	/// <summary>
	/// Advances the route 1→2→3→4→1. At point 4 the counter is set to 0 so the increment returns it
	/// to 1, and LastTarget keeps the waypoint just left.
	/// </summary>
	public void ChangeTarget()
	{		
		if(pCurrentPoint == 1)
		{		
			target = target2;
			LastTarget = target1;
		}
		else
		if(pCurrentPoint == 2)
		{		
			target = target3;
			LastTarget = target2;
		}
		else
		if(pCurrentPoint == 3)
		{		
			target = target4;
			LastTarget = target3;
		}					
		else
		if(pCurrentPoint == 4)
		{
			target = target1;
			LastTarget = target4;
			pCurrentPoint = 0;
		}	
															
		pCurrentPoint++;	
	}
	
}
