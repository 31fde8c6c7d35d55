/*
 * Drives a non-player character that patrols up to four waypoints or heads for a wandering idle
 * marker, and attacks an object named "Drone" once it is seen. Self-rescheduling coroutines keep
 * the state current: a sphere scan every second picks the attack target and detects contact with
 * "Men" or "Women". A downward ray every 0.25 s removes the character if it stands too high. Each
 * frame Update advances the patrol, and ZombToMenEventManager steers and moves the body, then
 * starts one action. pEnable acts as a busy lock: every action coroutine clears it while playing
 * and sets it again when done.
 */
using System;
using System.Collections;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
public class ZMEN_AI : MonoBehaviour {
	public bool ifGun;
	public LayerMask Layer;
	private GameObject IdleTargetObj;
	/// <summary>
	/// Random offset in degrees (0 to 100) added when turning away from a contacted character.
	/// </summary>
	private float RandRot;
	private Transform ContactTrans;
	private bool ifContactToZomb;
	public bool ifNotPatroll;
	/// <summary>
	/// Busy lock: new actions start only while true.
	/// </summary>
	private bool pEnable;
	private bool ifAlive;
	public float hitPoints;
	/// <summary>
	/// Per-instance radius, picked in Start, used both as the scan sphere radius and as the
	/// engagement distance.
	/// </summary>
	private float Dist_to_Target_Max;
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
	public Transform ObjRagdoll;
	public ParticleSystem Particle_Pistol;
	/// <summary>
	/// True makes the character steer toward obj_Attaked instead of its waypoint or idle marker.
	/// </summary>
	private bool ifSeeToTargetAttack;
	private float Dist_to_obj_Attack;
	private float Dist_Y_to_obj_Attack;
	public GameObject obj_Attaked;
	public GameObject obj_Animate;
	private Transform target;
	private Transform LastTarget;
	private Vector3 targetPoint;
	public Transform target1;
	public Transform target2;
	public Transform target3;
	public Transform target4;
	public float pSpeedWalk;
	public float pSpeedRun;
	private float pSpeed;
	public float pSpeedRotate;
	/// <summary>
	/// Waypoint index, 1 to 4, read by Start and advanced by ChangeTarget.
	/// </summary>
	public int pCurrentPoint;
	/// <summary>
	/// Arms a waypoint switch; it is cleared on arrival and set again once farther than 0.75 units,
	/// so one arrival causes one switch.
	/// </summary>
	private bool pFlag;

	public ZMEN_AI() {
		ifGun = true;
		pEnable = true;
		ifAlive = true;
		hitPoints = 100f;
		ifSeeToTargetAttack = true;
		pSpeedWalk = 1.3f;
		pSpeedRun = 3.3f;
		pCurrentPoint = 1;
		pFlag = true;
	}

	public virtual void Start() {
		// The idle marker is the fallback target. It needs a collider because Update reads
		// obj_Attaked's Collider.enabled.
		IdleTargetObj = new GameObject("IdleTargetObj");
		IdleTargetObj.AddComponent<BoxCollider>();
		IdleTargetObj.transform.position = gameObject.transform.position;
		StartCoroutine(UpdateIdleTarget());
		obj_Attaked = IdleTargetObj;
		// Each instance gets its own range between 15 and 20 units.
		Dist_to_Target_Max = Random.Range(15F, 20F);
		RandRot = Random.Range(0F, 100F);
		StartCoroutine(UpdateSphere());
		StartCoroutine(UpdateRayVisota());
		pSpeed = pSpeedWalk;
		// A waypoint index outside 1 to 4 leaves target unset.
		if (!ifNotPatroll) {
			if (pCurrentPoint == 1) {
				target = target1;
			} else if (pCurrentPoint == 2) {
				target = target2;
			} else if (pCurrentPoint == 3) {
				target = target3;
			} else if (pCurrentPoint == 4) {
				target = target4;
			}
		}
	}

	public virtual IEnumerator StartJump() {
		// Locks out other actions for the 1.2 s jump.
		pEnable = false;
		obj_Animate.GetComponent<Animation>().CrossFade("maleJump", 0.2F);
		yield return new WaitForSeconds(1.2F);
		pEnable = true;
	}

	public virtual IEnumerator UpdateIdleTarget() {
		// Moves the marker by random offsets from nested Random.Range calls, at height 0. The loop
		// reschedules itself until the object is destroyed.
		IdleTargetObj.transform.position = new Vector3(gameObject.transform.position.x + Random.Range(Random.Range(-100, -200), Random.Range(100, 200)), 0, gameObject.transform.position.z + Random.Range(Random.Range(-100, -200), Random.Range(100, 200)));
		// The int overload makes the wait 3, 4 or 5 seconds.
		yield return new WaitForSeconds(Random.Range(3, 6));
		UpdateIdleTargetOut();
	}

	public virtual void UpdateIdleTargetOut() {
		StartCoroutine(UpdateIdleTarget());
	}

	public virtual IEnumerator UpdateRayVisota() {
		RaycastHit hitVisota;
		Ray downRay = new Ray(transform.position, -Vector3.up);
		if (Physics.Raycast(downRay, out hitVisota)) {
			// If the first surface straight down is more than 3 units away, the character becomes
			// a ragdoll and is removed. A ray that hits nothing changes nothing.
			if (hitVisota.distance > 3) {
				print(hitVisota.collider.name);
				AddRagdoll();
				Remove();
			}
		}
		yield return new WaitForSeconds(0.25F);
		UpdateRayVisota_Out();
	}

	public virtual void UpdateRayVisota_Out() {
		// The loop stops after death.
		if (ifAlive) {
			StartCoroutine(UpdateRayVisota());
		}
	}

	public virtual void AddRagdoll() {
		// The ragdoll takes the pose of the animated body, so the swap does not jump.
		Transform ragdoll = Instantiate(ObjRagdoll, transform.position, transform.rotation);
		CopyTransformsRecurse(obj_Animate.transform, ragdoll);
	}

	/// <summary>
	/// Copies world position and rotation from src onto dst, then recurses into each child of dst
	/// that has a direct child of the same name in src. Unmatched children keep the prefab pose.
	/// </summary>
	public static void CopyTransformsRecurse(Transform src, Transform dst) {
		dst.position = src.position;
		dst.rotation = src.rotation;
		foreach (Transform child in dst) {
			Transform curSrc = src.Find(child.name);
			if (curSrc) {
				CopyTransformsRecurse(curSrc, child);
			}
		}
	}

	public virtual IEnumerator UpdateSphere() {
		// Only colliders on the Layer mask are considered.
		Collider[] colliders = Physics.OverlapSphere(transform.position, Dist_to_Target_Max, Layer.value);
		for (int i = 0; i < colliders.Length; ++i) {
			if (colliders[i]) {
				if (colliders[i].name == "Drone") {
					// Skips the character's own collider.
					if (colliders[i].GetComponent<Collider>() != GetComponent<Collider>()) {
						float PTempDist = Vector3.Distance(transform.position, colliders[i].transform.position);
						if (PTempDist < Dist_to_Target_Max) {
							RaycastHit hit2;
							// Line of sight: the target is kept only if the first thing hit is a
							// "Drone". Anything in between resets the target to the idle marker.
							if (Physics.Linecast(transform.position, colliders[i].transform.position, out hit2)) {
								if (hit2.collider && hit2.collider.name == "Drone") {
									obj_Attaked = hit2.collider.gameObject;
									Debug.DrawLine(transform.position, hit2.collider.transform.position, Color.yellow);
								} else {
									obj_Attaked = IdleTargetObj;
								}
							}
						}
					}
				}
				float PTempDist1 = Vector3.Distance(transform.position, colliders[i].transform.position);
				// Contact is judged only within 0.5 units. The last collider in that range decides
				// ifContactToZomb, because a "Men" or "Women" hit continues the loop and any other
				// nearby collider sets it false.
				if (PTempDist1 < 0.5F) {
					if (colliders[i].name == "Men" || colliders[i].name == "Women") {
						if (colliders[i].GetComponent<Collider>() != GetComponent<Collider>()) {
							ContactTrans = colliders[i].transform;
							Debug.DrawLine(transform.position, ContactTrans.position, Color.green);
							ifContactToZomb = true;
							continue;
						}
					}
					ifContactToZomb = false;
				}
			}
		}
		yield return new WaitForSeconds(1);
		UpdateSphere_Out();
	}

	public virtual void UpdateSphere_Out() {
		if (ifAlive) {
			StartCoroutine(UpdateSphere());
		}
	}

	/// <summary>
	/// Halts for one second facing obj_Attaked.
	/// </summary>
	public virtual IEnumerator StopIfContact() {
		pEnable = false;
		ifSeeToTargetAttack = true;
		pSpeed = 0;
		pSpeedRotate = 6;
		obj_Animate.GetComponent<Animation>().CrossFade("maleIdle", 0.2F);
		yield return new WaitForSeconds(1);
		pEnable = true;
	}

	public virtual void StartWalk() {
		ifSeeToTargetAttack = false;
		pSpeed = pSpeedWalk;
		pSpeedRotate = 6;
		obj_Animate.GetComponent<Animation>().CrossFade("maleWalk", 0.2F);
	}

	public virtual void StopMove() {
		ifSeeToTargetAttack = true;
		pSpeed = 0;
		pSpeedRotate = 6;
		obj_Animate.GetComponent<Animation>().CrossFade("maleIdle", 0.2F);
	}

	public virtual void StartAgressiveZombRun() {
		ifSeeToTargetAttack = true;
		pSpeed = pSpeedRun;
		pSpeedRotate = 4;
		obj_Animate.GetComponent<Animation>().CrossFade("maleRun", 0.2F);
	}

	/// <summary>
	/// Stuns for the full length of the "maleGetHit" clip, spawning sound and effect, and applies
	/// the damage.
	/// </summary>
	public virtual IEnumerator GetHit(float damage) {
		pEnable = false;
		ifSeeToTargetAttack = true;
		pSpeed = 0;
		pSpeedRotate = 4;
		obj_Animate.GetComponent<Animation>().CrossFade("maleGetHit", 0.2F);
		Instantiate(voice_auch, transform.position, transform.rotation);
		Instantiate(fx_gethit, transform.position, transform.rotation);
		ApplyDamage(damage);
		yield return new WaitForSeconds(obj_Animate.GetComponent<Animation>()["maleGetHit"].length);
		pEnable = true;
	}

	/// <summary>
	/// Damage is ignored once hit points reach zero, so Destroy starts at most once. From 100, for
	/// example, four hits of 30 reach -20 and start it.
	/// </summary>
	public virtual void ApplyDamage(float damage) {
		if (hitPoints <= 0) {
			return;
		}
		hitPoints -= damage;
		if (hitPoints <= 0) {
			StartCoroutine(Destroy());
		}
	}

	public virtual IEnumerator Attack() {
		pEnable = false;
		ifSeeToTargetAttack = true;
		pSpeed = 0;
		pSpeedRotate = 6;
		// Only the names "ZMen" and "ZMen2" choose a firing clip. Other names keep the current
		// animation.
		if (gameObject.name == "ZMen") {
			obj_Animate.GetComponent<Animation>().CrossFade("maleFireRifle", 0.2F);
		} else if (gameObject.name == "ZMen2") {
			obj_Animate.GetComponent<Animation>().CrossFade("maleFirePistol", 0.2F);
		}
		yield return new WaitForSeconds(0.2F);
		Instantiate(voice_attack, transform.position, transform.rotation);
		// Sends 30 damage to every GetHit receiver on the target's hierarchy, then pushes its
		// Rigidbody with an impulse of 5 along the line from shooter to target, applied at the
		// shooter's position.
		obj_Attaked.BroadcastMessage("GetHit", 30, SendMessageOptions.DontRequireReceiver);
		if (obj_Attaked.GetComponent<Rigidbody>()) {
			Vector3 direction = obj_Attaked.transform.position - transform.position;
			obj_Attaked.GetComponent<Rigidbody>().AddForceAtPosition(direction.normalized * 5, transform.position, ForceMode.Impulse);
		}
		// The cooldown of 0.7 to 1.5 s keeps pEnable false, which spaces out attacks.
		yield return new WaitForSeconds(Random.Range(0.7F, 1.5F));
		pEnable = true;
	}

	public virtual IEnumerator GunShoot() {
		pEnable = false;
		ifSeeToTargetAttack = true;
		pSpeed = 0;
		pSpeedRotate = 10;
		if (gameObject.name == "ZMen") {
			obj_Animate.GetComponent<Animation>().CrossFade("maleFireRifle", 0.2F);
		} else if (gameObject.name == "ZMen2") {
			obj_Animate.GetComponent<Animation>().CrossFade("maleFirePistol", 0.2F);
		}
		yield return new WaitForSeconds(0.2F);
		Instantiate(voice_attack, transform.position, transform.rotation);
		if (Particle_Pistol) {
			Particle_Pistol.Play();
		}
		Drone_controle TempPlayer = obj_Attaked.GetComponent<Drone_controle>();
		// A hit lands only on an object with Drone_controle moving below pSpeedReal 10.
		if (TempPlayer && TempPlayer.pSpeedReal < 10) {
			// The roll is 1 to 8: 1 to 4 deal 30, and 5 to 8 deal 100 and also break one named
			// part each. A roll of 6, for example, breaks "PROP_FR_LUCH".
			int pRandomGunPopadanie = Random.Range(1, 9);
			if (pRandomGunPopadanie < 5) {
				obj_Attaked.BroadcastMessage("GetHit", 30, SendMessageOptions.DontRequireReceiver);
			} else {
				obj_Attaked.BroadcastMessage("GetHit", 100, SendMessageOptions.DontRequireReceiver);
				if (pRandomGunPopadanie == 5) {
					obj_Attaked.BroadcastMessage("BrokeParts", "PROP_FL_LUCH", SendMessageOptions.DontRequireReceiver);
				} else if (pRandomGunPopadanie == 6) {
					obj_Attaked.BroadcastMessage("BrokeParts", "PROP_FR_LUCH", SendMessageOptions.DontRequireReceiver);
				} else if (pRandomGunPopadanie == 7) {
					obj_Attaked.BroadcastMessage("BrokeParts", "CAM_LUCH", SendMessageOptions.DontRequireReceiver);
				} else if (pRandomGunPopadanie == 8) {
					obj_Attaked.BroadcastMessage("BrokeParts", "UP_LUCH", SendMessageOptions.DontRequireReceiver);
				}
			}
			if (obj_Attaked.GetComponent<Rigidbody>()) {
				Vector3 direction = obj_Attaked.transform.position - transform.position;
				obj_Attaked.GetComponent<Rigidbody>().AddForceAtPosition(direction.normalized * 5, transform.position, ForceMode.Impulse);
			}
		}
		yield return new WaitForSeconds(Random.Range(0.7F, 1.3F));
		pEnable = true;
	}

	public virtual void AttackOrGetHit() {
		if (obj_Attaked.name == "Drone") {
			// The roll is 1 or 2, an even choice between attacking and taking 10 damage.
			int TempRand = Random.Range(1, 3);
			if (TempRand == 1) {
				StartCoroutine(Attack());
			} else if (TempRand == 2) {
				StartCoroutine(GetHit(10));
			}
		} else if (obj_Attaked.name == "Men" || obj_Attaked.name == "Women") {
			StartCoroutine(Attack());
		}
	}

	public virtual IEnumerator Croach() {
		pEnable = false;
		ifSeeToTargetAttack = false;
		pSpeed = 0;
		pSpeedRotate = 6;
		obj_Animate.GetComponent<Animation>().CrossFade("maleCrouch", 0.2F);
		Instantiate(voice_interest2, transform.position, transform.rotation);
		print("croach");
		yield return new WaitForSeconds(obj_Animate.GetComponent<Animation>()["maleCrouch"].length);
		pEnable = true;
	}

	/// <summary>
	/// Dies once: clears every flag and stops movement, plays one of three death clips, and spawns
	/// sound and effect, the effect lowered 0.65 units. The collider is disabled so other
	/// characters' Update drops this one as a target. After 8 s it destroys the idle marker and
	/// itself.
	/// </summary>
	public virtual IEnumerator Destroy() {
		pEnable = false;
		ifAlive = false;
		ifSeeToTargetAttack = false;
		pSpeed = 0;
		pSpeedRotate = 0;
		int randAnim = Random.Range(1, 4);
		if (randAnim == 1) {
			obj_Animate.GetComponent<Animation>().CrossFade("maleDeath01", 0.2F);
		} else if (randAnim == 2) {
			obj_Animate.GetComponent<Animation>().CrossFade("maleDeath02", 0.2F);
		} else if (randAnim == 3) {
			obj_Animate.GetComponent<Animation>().CrossFade("maleDeath03", 0.2F);
		}
		Instantiate(voice_destroy, transform.position, transform.rotation);
		Transform fx = Instantiate(fx_destroy, transform.position, transform.rotation);
		Vector3 fxPosition = fx.position;
		fxPosition.y -= 0.65f;
		fx.position = fxPosition;
		gameObject.GetComponent<Collider>().enabled = false;
		yield return new WaitForSeconds(5);
		yield return new WaitForSeconds(3);
		pEnable = true;
		UnityEngine.Object.Destroy(IdleTargetObj);
		UnityEngine.Object.Destroy(gameObject);
	}

	/// <summary>
	/// Destroys without the death sequence; the marker is a separate object and is destroyed here
	/// too.
	/// </summary>
	public virtual void Remove() {
		UnityEngine.Object.Destroy(IdleTargetObj);
		UnityEngine.Object.Destroy(gameObject);
	}

	public virtual void RandomEventMove() {
		StartWalk();
	}

	public virtual void RandomEventIdle() {
		StopMove();
	}

	public virtual void Update() {
		// Falls back to the idle marker when the target is gone or its collider is disabled, as
		// after Destroy.
		if (!obj_Attaked) {
			obj_Attaked = IdleTargetObj;
		} else if (!obj_Attaked.GetComponent<Collider>().enabled) {
			obj_Attaked = IdleTargetObj;
		}
		if (!ifNotPatroll) {
			// Arrival within 1 unit switches waypoint. pFlag keeps the next frame from switching
			// again.
			float dist = Vector3.Distance(transform.position, target.position);
			if (dist < 1 && pFlag) {
				ChangeTarget();
				pFlag = false;
			}
			if (dist > 0.75F && !pFlag) {
				pFlag = true;
			}
		}
		ZombToMenEventManager();
	}

	public virtual void ZombToMenEventManager() {
		// Without contact, the steering point is chosen in this order: attack target, then
		// waypoint when patrolling, then idle marker.
		if (!ifContactToZomb) {
			if (ifSeeToTargetAttack) {
				targetPoint = obj_Attaked.transform.position;
			} else if (!ifNotPatroll) {
				targetPoint = target.position;
			} else {
				targetPoint = IdleTargetObj.transform.position;
			}
			// Distances are always measured to obj_Attaked, even while steering elsewhere.
			Dist_to_obj_Attack = Vector3.Distance(transform.position, obj_Attaked.transform.position);
			Dist_Y_to_obj_Attack = Mathf.Abs(obj_Attaked.transform.position.y - transform.position.y);
			Quaternion rotation = Quaternion.LookRotation(targetPoint - transform.position, Vector3.up);
			transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * pSpeedRotate);
			// Clearing the x and z rotation components keeps the body upright.
			Quaternion flatRotation = transform.rotation;
			flatRotation.x = 0;
			transform.rotation = flatRotation;
			flatRotation = transform.rotation;
			flatRotation.z = 0;
			transform.rotation = flatRotation;
			// Moves forward along the character's own facing at pSpeed.
			transform.Translate(new Vector3(0, 0, pSpeed) * Time.deltaTime);
			// The engagement needs the target within range and less than 4 units apart in height.
			// A gun user shoots at any such distance; others strike within 2 units and otherwise
			// run at the target.
			if (Dist_to_obj_Attack < Dist_to_Target_Max && Dist_Y_to_obj_Attack < 4) {
				if (pEnable && ifAlive) {
					if (ifGun) {
						StartCoroutine(GunShoot());
					} else if (Dist_to_obj_Attack < 2 && Dist_Y_to_obj_Attack < 4) {
						StartCoroutine(Attack());
					} else {
						StartAgressiveZombRun();
					}
				}
			} else if (pEnable && ifAlive) {
				if (!ifNotPatroll) {
					RandomEventMove();
				} else {
					RandomEventIdle();
				}
			}
		} else {
			// On contact, the character walks along the contacted character's yaw plus 90 plus
			// RandRot degrees, stepping aside from it.
			RandomEventMove();
			if (ContactTrans) {
				transform.rotation = Quaternion.AngleAxis(ContactTrans.eulerAngles.y + (90 + RandRot), Vector3.up);
				transform.Translate(new Vector3(0, 0, pSpeed) * Time.deltaTime);
			}
		}
	}

	public virtual void ChangeTarget() {
		if (pCurrentPoint == 1) {
			target = target2;
			LastTarget = target1;
		} else if (pCurrentPoint == 2) {
			target = target3;
			LastTarget = target2;
		} else if (pCurrentPoint == 3) {
			target = target4;
			LastTarget = target3;
		} else if (pCurrentPoint == 4) {
			target = target1;
			LastTarget = target4;
			// From point 4, setting 0 before the increment wraps the index back to 1.
			pCurrentPoint = 0;
		}
		++pCurrentPoint;
	}
}
