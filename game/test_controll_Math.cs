/*
 * Each physics step reads four gamepad axes and sets an absolute rotation from the tilt sticks
 * plus an accumulated heading. It then adds a constant upward force and steps the local X angle by
 * one degree toward a stick-driven target. While the throttle axis is off centre, it adds extra
 * lift.
 */
using UnityEngine;

[System.Serializable] 
public class test_controll_Math : MonoBehaviour
{
	public float power_up;
	
	public float speed_rotate;
	public float speed_yaw;
	public float angel_rotate;
	
	
	public float xRotation; 
	public float yRotation; 
	public float zRotation;
	public float yPos;
	
	
	public float pTempNaklonX;
	public float pTempNaklonY;
	
	
	public Vector3 eulerAngleVelocity;
	public Vector3 eulerAngleVelocityYaw;
	
	float pYaw;
	
	
	void Start ()
	{
		
	}
	
	
	void FixedUpdate ()
	{
		GamePadControll();
	}
	
	
	public void GamePadControll()
	{
		xRotation = Input.GetAxis("1X"); 
		yRotation = Input.GetAxis("0X"); 
		zRotation = Input.GetAxis("1Y"); 
		yPos = Input.GetAxis("0Y")/2; 
		 
		eulerAngleVelocity = new Vector3(xRotation * angel_rotate, yRotation * speed_yaw, zRotation * angel_rotate);
		eulerAngleVelocityYaw = new Vector3(0,yRotation * speed_rotate,0);
		
		// Heading turned by the yaw stick and absolute tilt, as in test_controll.
		pYaw += eulerAngleVelocity.y * Time.deltaTime;
		Quaternion pRotation = Quaternion.Euler(eulerAngleVelocity.x, pYaw, eulerAngleVelocity.z);
		GetComponent<Rigidbody>().MoveRotation(pRotation);
		
		this.GetComponent<Rigidbody>().AddRelativeForce(Vector3.up * 9.81f); //постоянный подъем
		
		
		
		int pPower = 90;
		float pTempAxisX = Input.GetAxis("1X");
		
		// Full stick gives ±90; for example, a stick at 0.5 gives pAxis -45.
		float pAxis = -pTempAxisX * pPower;
		
		// pTempPower is only printed and drives nothing.
		float pTempPower = pAxis + pTempNaklonX;
		
		
		
		print(pTempPower);
		
		
		// The X angle moves exactly one degree per physics step, up when pAxis is below
		// -pTempNaklonX and down when above, and holds only on exact equality.
		if (pAxis < -pTempNaklonX)
		{
			float pNaklon = transform.localEulerAngles.x + 1 ;
			Vector3 newRotation = transform.localEulerAngles;
			newRotation.x = pNaklon;
			transform.localEulerAngles = newRotation;
		
		}
		else if (pAxis > -pTempNaklonX)
		{
			float pNaklon = transform.localEulerAngles.x - 1 ;
			Vector3 newRotation = transform.localEulerAngles;
			newRotation.x = pNaklon;
			transform.localEulerAngles = newRotation;
			
			
		}
		
		
		if (Input.GetAxis("0Y") > 0 || Input.GetAxis("0Y") < 0)
		{
			// yPos is already half the axis, so full throttle adds power_up / 2 times the step
			// length upward.
			this.GetComponent<Rigidbody>().AddRelativeForce(Vector3.up * yPos * power_up * Time.deltaTime);
		}
	}
}
