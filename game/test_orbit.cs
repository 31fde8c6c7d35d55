/*
 * Orbits this transform around target from touch input. One-finger drags change yaw and pitch, and
 * a two-finger pinch changes distance within its limits. With no touch, the view drifts sideways,
 * and the drift direction flips each time touch 0 ends. The position eases toward the orbit point
 * each frame, and the transform then looks at the target.
 */
using UnityEngine;

[System.Serializable] 
public class test_orbit : MonoBehaviour
{
	public Transform target;
	
	float x;
	float y;
	
	public float xSpeed;
	public float ySpeed;
	public float pinchSpeed;
	
	public float distance = 10.0f;
	
	public float minimumDistance = 5f;
	public float maximumDistance = 100f;
	
	
	public int yMinLimit;
	public int yMaxLimit = 60;
	
	public float cameraSpeed = 1.0f;
	
	Touch touch;
	float lastDist = 0;
	float curDist = 0;
	
	Camera gameCamera;
	
	
	float pTemp;
	/// <summary>
	/// Direction of the idle drift: pTemp grows by 3 degrees per second while true and shrinks
	/// while false.
	/// </summary>
	bool pTempSwitch = true;
	
	
	
	
	void Start () 
	{
	gameCamera = Camera.main;
	
	Vector3 angles = transform.eulerAngles;
	x = angles.y;
	y = angles.x;
	
		if(GetComponent<Rigidbody>())
			GetComponent<Rigidbody>().freezeRotation = true;
	}
	
	public void ChangeTargetMap(Transform targets)
	{
		target = targets;
	}
	
		
	void Update ()
	{
		if (Input.touchCount >= 1)
		{
			if(Input.GetTouch(0).phase == TouchPhase.Ended){
				// Drift stops while any finger is down, and only touch 0 ending flips the
				// direction.
				pTempSwitch = !pTempSwitch;
			}
		}else{
			if(pTempSwitch){ //true - в право false - в лево
				pTemp += Time.deltaTime*3;
			}else{
				pTemp -= Time.deltaTime*3;
			}
		}
		
		
		
		if ( Input.touchCount == 1 )
			if ( Input.GetTouch(0).phase == TouchPhase.Moved )
			{
				touch	=	Input.GetTouch(0);
					x += touch.deltaPosition.x * xSpeed * 0.02f;
					y -= touch.deltaPosition.y * ySpeed * 0.02f; 
			}
		
		if( Input.touchCount > 1 )
			if ( Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(1).phase == TouchPhase.Moved ) 
			{

				Touch touchZero = Input.GetTouch(0);
				Touch touchOne = Input.GetTouch(1);
			
				curDist = Vector2.Distance(touchZero.position, touchOne.position);
			
				// Fingers moving apart shrink distance. lastDist keeps its value between pinches,
				// so a pinch's first frame compares against where the previous one ended.
				if( curDist > lastDist )
					distance -= Vector2.Distance(touchZero.deltaPosition, touchOne.deltaPosition)*pinchSpeed/10;
				else
					distance += Vector2.Distance(touchZero.deltaPosition, touchOne.deltaPosition)*pinchSpeed/10;
			
				lastDist = curDist;
			}
		
		if(distance <= minimumDistance)
			distance = minimumDistance;
		
		if(distance >= maximumDistance)
			distance = maximumDistance;
		
		
		Quaternion rotation = Quaternion.Euler(y, x + pTemp, 0);
		transform.rotation = rotation;
		
		
		// For example, distance 10 with no rotation puts the point 10 units along -Z from the
		// target.
		Vector3 position = rotation * new Vector3(0.0f, 0.0f, -distance) + target.position;
		
		transform.position = Vector3.Lerp(transform.position, position, cameraSpeed * Time.deltaTime);
		transform.LookAt(target.position);
		
		
		// Pitch is clamped after it has been used, so one frame may use an out-of-range y.
		y = ClampAngle(y, yMinLimit, yMaxLimit);
	}

	/// <summary>
	/// Wraps by a single 360 only, then clamps; for example, -370 becomes -10 before clamping to
	/// min..max.
	/// </summary>
	public static float ClampAngle(float angle, float min, float max){
		
		if(angle < -360)
			angle += 360;
		
		if(angle > 360)
			angle -= 360;
		
		return Mathf.Clamp(angle, min, max); 
	}
}
