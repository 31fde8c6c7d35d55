using UnityEngine;

[System.Serializable] 
public class test_controll : MonoBehaviour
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
		// Constant lift of 9.81 every physics step. Being relative, it tilts with the drone.
		this.GetComponent<Rigidbody>().AddRelativeForce(Vector3.up * 9.81f); //постоянный подъем
		
		xRotation = Input.GetAxis("1X"); 
		yRotation = Input.GetAxis("0X"); 
		zRotation = Input.GetAxis("1Y"); 
		// Halved, so yPos stays within -0.5..0.5.
		yPos = Input.GetAxis("0Y")/2; 
		 
		eulerAngleVelocity = new Vector3(xRotation * angel_rotate, yRotation * speed_yaw, zRotation * angel_rotate);
		eulerAngleVelocityYaw = new Vector3(0,yRotation * speed_rotate,0);
		
		// The yaw stick turns the heading at speed_yaw degrees a second. MoveRotation sets an
		// absolute tilt from the other sticks, so centred sticks return the drone to level.
		pYaw += eulerAngleVelocity.y * Time.deltaTime;
		Quaternion pRotation = Quaternion.Euler(eulerAngleVelocity.x, pYaw, eulerAngleVelocity.z);
		GetComponent<Rigidbody>().MoveRotation(pRotation);
	}
}
