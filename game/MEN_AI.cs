/*
 * Drives a walking human character that patrols or stands still, reacts to a target object and can
 * be hurt and killed. Each frame Update turns the body toward a point: the target when
 * ifSeeToTargetAttack is set, otherwise the current waypoint or a fixed offset. It then lets
 * MenToDroneEventManager pick an action from the target distance, and moves forward at pSpeed.
 * Action coroutines clear pEnable while their clip plays so no new action starts. They all share
 * pSpeed, pSpeedRotate and ifSeeToTargetAttack. Clip names depend on whether the object is named
 * "Men" or "Women".
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
[System.Serializable]
public class MEN_AI: MonoBehaviour
{
	public bool ifNotPatroll;
	public float hitPoints = 100f;
	/// <summary>
	/// Outer edge of the reaction range, set once in Start; beyond it the character goes back to
	/// patrolling or idling.
	/// </summary>
	int Dist_to_Drone_max;
	public Transform voice_auch;
	public Transform voice_interest;
	public Transform voice_interest2;
	public Transform voice_interest3;
	public Transform  voice_attack;
	public Transform  voice_destroy;
	public Transform  fx_attack;
	public Transform  fx_gethit;
	public Transform  fx_sethit;
  	public Transform  fx_destroy;
  	public bool ifSportsmen;
	/// <summary>
	/// When true Update faces obj_Attaked, when false it faces the waypoint or the fixed offset
	/// point.
	/// </summary>
	bool ifSeeToTargetAttack = true;
	/// <summary>
	/// Gate for new decisions; each action coroutine clears it and sets it back when its clip ends.
	/// </summary>
	bool pEnable = true;
	/// <summary>
	/// Cleared by Destroy; it is never set back, so a dying character takes no new decisions.
	/// </summary>
	bool ifAlive = true;
	public bool isFear;
	float Dist_to_obj_Attack;			// расстояние до цели
	GameObject obj_Attaked;			// цель
	public GameObject obj_Animate;		// само тело
	Transform target;	// динамическая цель
	Vector3 targetPoint;
	public Transform target1;	// контрольные точки патруля 
    public Transform target2;
	public Transform target3;
	public Transform target4;
	public float pSpeedWalk = 1.3f;
	public float pSpeedRun = 3.3f;
	float pSpeed;
	float pSpeedRotate;
	int pCurrentPoint = 1; // текущая цель для патруля 
	/// <summary>
	/// Makes ChangeTargetPatrol run once per arrival rather than on every frame spent inside the
	/// 0.5 radius.
	/// </summary>
	bool pFlag = true; // флаг для патруля остановли возле эекущей цели и стартуем к след цели 
	/// <summary>
	/// Drawn once per character, so about one character in five runs when afraid and the rest walk
	/// slowly.
	/// </summary>
	public float pRandomMoveFear;
	/// <summary>
	/// True when a new distance sample may start; GetDistance holds it false while it waits.
	/// </summary>
	bool pDistOpaque = true;
	public virtual void Awake() {}
public virtual void OnBecameVisible()
{
	print("test");
}
/// <summary>
/// Points the character at another object for six seconds, then always goes back to the object
/// named "Drone", whatever the target was before.
/// </summary>
public virtual IEnumerator ChangeTarget ( GameObject target ) 
{
obj_Attaked = target;
yield return new WaitForSeconds(6);
obj_Attaked = GameObject.Find("Drone");
}
public virtual void Start ()
{
	// If no object named "Drone" exists, obj_Attaked stays null and the manager treats the
	// distance as infinite.
	obj_Attaked = GameObject.Find("Drone");
	pRandomMoveFear = UnityEngine.Random.Range(0.0f,1.0f);
	// The integer overload excludes its upper bound, so the value is 8 or 9.
	Dist_to_Drone_max = UnityEngine.Random.Range(8,10);
	pSpeed = pSpeedWalk;
	// pCurrentPoint starts at 1, so this picks target1. With ifNotPatroll set, target is left
	// unassigned, and Update does not read it in that case.
	if(!ifNotPatroll)
	if(pCurrentPoint == 1)
	target = target1;
	else if(pCurrentPoint == 2)
	target = target2;
	else if(pCurrentPoint == 3)
	target = target3;
	else if(pCurrentPoint == 4)
	target = target4;
}
public virtual IEnumerator FearRespawn ( ) 
{
// Fear lasts ten seconds; while it holds, MenToDroneEventManager uses the fear reactions instead
// of standing or taking a plain hit.
isFear = true;
yield return new WaitForSeconds(10);
isFear = false;
}
public virtual IEnumerator StopIfContact ()
{
	pEnable = false;
	ifSeeToTargetAttack = true;
	pSpeed = 0;
	pSpeedRotate = 6;
	if(gameObject.name=="Men") obj_Animate.GetComponent<Animation> ().CrossFade ( "maleIdle", 0.2f );
	else if(gameObject.name=="Women")obj_Animate.GetComponent<Animation> ().CrossFade ( "idle", 0.2f );
	yield return new WaitForSeconds(1);
	pEnable = true;
}
public virtual void StartWalk()
{
	ifSeeToTargetAttack = false;
	pSpeed = pSpeedWalk;
	pSpeedRotate = 6;
	if(gameObject.name=="Men") obj_Animate.GetComponent<Animation> ().CrossFade ( "maleWalk", 0.2f );
	else if(gameObject.name=="Women")obj_Animate.GetComponent<Animation> ().CrossFade ( "walk", 0.2f );
}
public virtual void FearWalk()
{
	ifSeeToTargetAttack = false;
	// A third of walking speed, e.g. 1.3 / 3 ≈ 0.43 units per second, with slower turning than the
	// other moves.
	pSpeed = pSpeedWalk/3;
	pSpeedRotate = 2;
	if(gameObject.name=="Men") obj_Animate.GetComponent<Animation> ().CrossFade ( "maleWalk02", 0.2f );
	else if(gameObject.name=="Women")obj_Animate.GetComponent<Animation> ().CrossFade ( "walk02", 0.2f );
}
public virtual void StopMove()
{
	ifSeeToTargetAttack = true;
	pSpeed = 0;
	pSpeedRotate = 6;
	if(gameObject.name=="Men") obj_Animate.GetComponent<Animation> ().CrossFade ( "maleIdle", 0.2f );
	else if(gameObject.name=="Women")obj_Animate.GetComponent<Animation> ().CrossFade ( "idle", 0.2f );
}
public virtual void StartRun()
{
	ifSeeToTargetAttack = false;
	pSpeed = pSpeedRun;
	pSpeedRotate = 10;
	if(gameObject.name=="Men") obj_Animate.GetComponent<Animation> ().CrossFade ( "maleRun", 0.2f );
	else if(gameObject.name=="Women")obj_Animate.GetComponent<Animation> ().CrossFade ( "run", 0.2f );
}
/// <summary>
/// Stops the character for the length of the hit clip and reports the hit to the target through
/// messages. It applies damage, pushes the target away and starts a fear period.
/// </summary>
public virtual IEnumerator GetHit ( float damage ) 
{	
	pEnable = false;
	ifSeeToTargetAttack = true;
	pSpeed = 0;
	pSpeedRotate = 4;
	if(gameObject.name=="Men") obj_Animate.GetComponent<Animation> ().CrossFade ( "maleGetHit", 0.2f );
	else if(gameObject.name=="Women")obj_Animate.GetComponent<Animation> ().CrossFade ( "getHit", 0.2f );
	Instantiate(voice_auch, transform.position, transform.rotation);
	Instantiate( fx_gethit, transform.position, transform.rotation );
	if (obj_Attaked)
	{
		// DontRequireReceiver lets the broadcast pass silently when nothing on the target handles
		// these messages.
		obj_Attaked.BroadcastMessage("AplyScoreName", "Attack Human! ", SendMessageOptions.DontRequireReceiver);
       	obj_Attaked.BroadcastMessage("AplyGuiScore", -1, SendMessageOptions.DontRequireReceiver);
 	}
	// If this drops hitPoints to zero, Destroy starts. pEnable is set back below, but ifAlive
	// stays false, so no new decisions follow.
	ApplyDamage(damage);

	if (obj_Attaked && obj_Attaked.GetComponent<Rigidbody>())
			{
				// The direction runs from this character to the target, so the impulse pushes the
				// target away.
				Vector3 direction = (obj_Attaked.transform.position - transform.position);
				obj_Attaked.GetComponent<Rigidbody>().AddForceAtPosition(direction.normalized*2, transform.position, ForceMode.Impulse);
			}
	if (obj_Attaked) obj_Attaked.BroadcastMessage("GetHit", 10, SendMessageOptions.DontRequireReceiver);
	// Waiting the clip length ties the end of the lock to the animation. For any other object name
	// there is no wait.
	if (gameObject.name=="Men")yield return new WaitForSeconds(obj_Animate.GetComponent<Animation>()["maleGetHit"].length);
	else if(gameObject.name=="Women")yield return new WaitForSeconds(obj_Animate.GetComponent<Animation>()["getHit"].length);
	pEnable = true;
	StartCoroutine(FearRespawn());
}
public virtual void ApplyDamage ( float damage ) 
{
	// Once hitPoints is at or below zero, further damage is ignored, so Destroy starts only once.
	// For example, 100 points with hits of 5 dies on the twentieth hit.
	if (hitPoints <= 0)
		return;

	hitPoints -= damage;
	if (hitPoints <= 0)
		StartCoroutine(Destroy());
}
/// <summary>
/// Stronger than GetHit toward the target: it sends 30 instead of 10 and an impulse of 5 instead of
/// 2.
/// </summary>
public virtual IEnumerator Attack () 
{
	pEnable = false;
	ifSeeToTargetAttack = true;
	pSpeed = 0;
	pSpeedRotate = 6;
	if(gameObject.name=="Men") obj_Animate.GetComponent<Animation> ().CrossFade ( "maleMelee04", 0.2f );
	else if(gameObject.name=="Women")obj_Animate.GetComponent<Animation> ().CrossFade ( "meleeAttack04", 0.2f );
	
	Instantiate(voice_attack, transform.position, transform.rotation);
	if (obj_Attaked) obj_Attaked.BroadcastMessage("GetHit", 30, SendMessageOptions.DontRequireReceiver);
	if (obj_Attaked && obj_Attaked.GetComponent<Rigidbody>())
			{
				Vector3 direction = (obj_Attaked.transform.position - transform.position);
				obj_Attaked.GetComponent<Rigidbody>().AddForceAtPosition(direction.normalized*5, transform.position, ForceMode.Impulse);
			}
	if (gameObject.name=="Men")yield return new WaitForSeconds(obj_Animate.GetComponent<Animation>()["maleMelee04"].length);
	else if(gameObject.name=="Women")yield return new WaitForSeconds(obj_Animate.GetComponent<Animation>()["meleeAttack04"].length);
	pEnable = true;
}
//конец атаки

public virtual IEnumerator Uklon () 
{
	pEnable = false;
	ifSeeToTargetAttack = true;
	pSpeed = 0;
	pSpeedRotate = 6;
	if(gameObject.name=="Men") obj_Animate.GetComponent<Animation> ().CrossFade ( "maleSideDodge", 0.2f );
	else if(gameObject.name=="Women")obj_Animate.GetComponent<Animation> ().CrossFade ( "dodgeLeft", 0.2f );
	Instantiate(voice_interest, transform.position, transform.rotation);
	if(gameObject.name=="Men")yield return new WaitForSeconds(obj_Animate.GetComponent<Animation>()["maleSideDodge"].length);
	else if(gameObject.name=="Women")yield return new WaitForSeconds(obj_Animate.GetComponent<Animation>()["dodgeLeft"].length);
	pEnable = true;
}

public virtual IEnumerator Croach () 
{
	pEnable = false;
	ifSeeToTargetAttack = false;
	pSpeed = 0;
	pSpeedRotate = 6;
	if(gameObject.name=="Men") obj_Animate.GetComponent<Animation> ().CrossFade ( "maleCrouch", 0.2f );
	else if(gameObject.name=="Women")obj_Animate.GetComponent<Animation> ().CrossFade ( "crouch", 0.2f );
	Instantiate(voice_interest2, transform.position, transform.rotation);
	if(gameObject.name=="Men")yield return new WaitForSeconds(obj_Animate.GetComponent<Animation>()["maleCrouch"].length);
	else if(gameObject.name=="Women")yield return new WaitForSeconds(obj_Animate.GetComponent<Animation>()["crouch"].length);
	pEnable = true;
}

public virtual IEnumerator Block () 
{
	pEnable = false;
	ifSeeToTargetAttack = true;
	pSpeed = 0;
	pSpeedRotate = 6;
	if(gameObject.name=="Men") obj_Animate.GetComponent<Animation> ().CrossFade ( "maleDuckBlock", 0.2f );
	else if(gameObject.name=="Women") obj_Animate.GetComponent<Animation> ().CrossFade ( "duckBlock", 0.2f );
	Instantiate(voice_interest3, transform.position, transform.rotation);
	if(gameObject.name=="Men")yield return new WaitForSeconds(obj_Animate.GetComponent<Animation>()["maleDuckBlock"].length);
	else if(gameObject.name=="Women")yield return new WaitForSeconds(obj_Animate.GetComponent<Animation>()["duckBlock"].length);
	pEnable = true;
}
/// <summary>
/// Plays the death clip and sound, disables the collider and waits five seconds before removing the
/// object.
/// </summary>
public virtual IEnumerator Destroy ()
{
pEnable = false;
ifAlive = false;
ifSeeToTargetAttack = false;
pSpeed = 0;
pSpeedRotate = 0;
if(gameObject.name=="Men") obj_Animate.GetComponent<Animation> ().CrossFade ( "maleDeath01", 0.2f );
else if(gameObject.name=="Women")obj_Animate.GetComponent<Animation> ().CrossFade ( "death01", 0.2f );
Instantiate(voice_destroy, transform.position, transform.rotation);
Transform fx = Instantiate(fx_destroy, transform.position, transform.rotation);
Vector3 fxPosition = fx.position;
// Lowers the death effect by 0.6 units below the character's position.
fxPosition.y = fxPosition.y - 0.6f;
fx.position = fxPosition;
// Without a collider the body no longer takes physics contacts during the five-second wait.
gameObject.GetComponent<Collider>().enabled = false;
yield return new WaitForSeconds(5);
pEnable = true;
Destroy(gameObject);
}

/// <summary>
/// Always pushes the target and sends it a hit first, then picks one reaction from r in 1..6. 1
/// crouches, 2 blocks, 3 takes a 5-point hit, 4 runs Uklon, and 5 or 6 attack, so attack has a 2 in
/// 6 chance.
/// </summary>
public virtual void RandomEventFear()
	{
		int r = UnityEngine.Random.Range(1,7);
		if (obj_Attaked && obj_Attaked.GetComponent<Rigidbody>())
			{
				Vector3 direction = (obj_Attaked.transform.position - transform.position);
				obj_Attaked.GetComponent<Rigidbody>().AddForceAtPosition(direction.normalized*2, transform.position, ForceMode.Impulse);
			}
	   	if (obj_Attaked) obj_Attaked.BroadcastMessage("GetHit", 10, SendMessageOptions.DontRequireReceiver);

		if (r == 1) StartCoroutine(Croach());
		else if (r == 2) StartCoroutine(Block());
		else if (r == 3) StartCoroutine(GetHit(5));
		else if (r == 4)StartCoroutine(Uklon());
		else if (r >= 5) StartCoroutine(Attack());
	}
public virtual void RandomEventFearMove()
	{
			if (pRandomMoveFear >= 0.2f) 
			FearWalk ();
			else if (pRandomMoveFear < 0.2f)
			StartRun ();
	}
public virtual void RandomEventMove()
	{
			// Characters marked ifSportsmen patrol at running speed, the rest at walking speed.
			if (ifSportsmen)StartRun();
			else StartWalk ();
	}
public virtual void RandomEventIdle()
{
	StopMove();
}

public virtual void Update ()
{

if(ifSeeToTargetAttack)
	{
		// Цель - TARGET
		if(obj_Attaked)targetPoint = obj_Attaked.transform.position;
	}
	else
	{
		// ЦЕЛЬ - ПАТРУЛЬ
		if(!ifNotPatroll)targetPoint = target.position;
		else
		{
		// Without a patrol, the aim point is always 5 units further on x and z at the same height,
		// so the heading stays fixed.
		targetPoint.x = transform.position.x+5;
		targetPoint.y = transform.position.y;
		targetPoint.z = transform.position.z+5;
		}
	}
	// Each frame covers a share of the remaining angle: at pSpeedRotate 6 and 60 frames per second
	// that is about 10%.
	Quaternion rotation = Quaternion.LookRotation(targetPoint - transform.position, Vector3.up);
	transform.rotation = Quaternion.Slerp (transform.rotation, rotation, Time.deltaTime * pSpeedRotate);

	// Dropping the x and z parts of the rotation keeps only the turn about the vertical axis, so
	// the body stays upright.
	Quaternion flatRotation = transform.rotation;
	flatRotation.x = 0;
	transform.rotation = flatRotation;
	flatRotation = transform.rotation;
	flatRotation.z = 0;
	transform.rotation = flatRotation;

	if(!ifNotPatroll)
	{
	float Dist_to_target_Patroll = Vector3.Distance(transform.position,target.position); // патруль дистанция до цели 
	// Arrival is within 0.5 units of the waypoint.
	if( (Dist_to_target_Patroll <= 0.5f) && (pFlag)) // пришли к цели и начинаем искать другую точку
		{ChangeTargetPatrol();
		pFlag = false;}
	if( (Dist_to_target_Patroll > 0.5f) && (!pFlag))pFlag = true; // выключение флага как только выйти из пространтсва триггера
	}

	// The decision runs before the move, so a speed it sets applies to this frame's step.
	MenToDroneEventManager();

	transform.Translate( new Vector3( 0, 0, pSpeed ) * Time.deltaTime, Space.Self); // передвижение 
}

/// <summary>
/// The wait grows with distance: at 10 units the next sample comes after 0.15 + 10/20 = 0.65
/// seconds. Between samples Dist_to_obj_Attack keeps its old value.
/// </summary>
public virtual IEnumerator GetDistance () 
{
	pDistOpaque = false;
	Dist_to_obj_Attack = Vector3.Distance(transform.position,obj_Attaked.transform.position);	 // вычисляем дистанцию 
	yield return new WaitForSeconds(0.15f+Dist_to_obj_Attack/20);
	pDistOpaque = true;
}

/// <summary>
/// Sets both gates back to true, so sampling and decisions can resume when the component runs
/// again.
/// </summary>
public virtual void OnDisable ()
{
	pDistOpaque = true;
	pEnable = true;
}

public virtual void MenToDroneEventManager ()
{
	if(pDistOpaque)
		if(obj_Attaked)
		StartCoroutine(GetDistance ());
	// Without a target nothing is near, so a lost target is not taken for one in contact.
	if(!obj_Attaked) Dist_to_obj_Attack = Mathf.Infinity;
	// Three bands: a distance between 1.5 and Dist_to_Drone_max stands or moves in fear, and below
	// 1.5 is contact. Anything else, including exactly 1.5 and infinity, patrols or idles.
	if((Dist_to_obj_Attack > 1.5f) && (Dist_to_obj_Attack < Dist_to_Drone_max)) // если цель в радиусе видимости но не ближе чем
	{
	 	// StopMove sets ifSeeToTargetAttack, so a calm character in range stands and turns to face
	 	// the target.
	 	if (pEnable && ifAlive)
			if(isFear)RandomEventFearMove();
			else StopMove();
	}
	else if ((Dist_to_obj_Attack < 1.5f) && (Dist_to_obj_Attack < Dist_to_Drone_max)) // если близкая или дальше чем но в радиусе видимости 
	{
		// Without fear, contact makes the character take 5 damage itself, and GetHit then starts
		// fear, so later contacts use RandomEventFear.
		if (pEnable && ifAlive) 
			if(isFear)RandomEventFear();
			else StartCoroutine(GetHit(5));
	}
	else if (pEnable && ifAlive) // иначе  
	{
		if (!ifNotPatroll)RandomEventMove();
		else RandomEventIdle();
	}
}
/// <summary>
/// Cycles the waypoints 1→2→3→4→1. From 4 it picks target1, sets pCurrentPoint to 0, and the
/// increment brings it back to 1.
/// </summary>
public virtual void ChangeTargetPatrol()
{
	if(pCurrentPoint == 1)
	target = target2;
	else if(pCurrentPoint == 2)
	target = target3;
	else if(pCurrentPoint == 3)
	target = target4;
	else if(pCurrentPoint == 4)
	{target = target1;
	pCurrentPoint = 0;}
	pCurrentPoint ++;
}
}
