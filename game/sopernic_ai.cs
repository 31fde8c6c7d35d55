/*
 * Logs the local x rotation angle of the object in objRot each time ChangeSpeed is called.
 */
using System;
using UnityEngine;

[Serializable]
public class sopernic_ai : MonoBehaviour
{
    public GameObject objRot;
    public sopernic_ai()
    {
    }
    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void ChangeSpeed(int speed)
    {
        // Unity reports localEulerAngles in degrees from 0 to 360, so a slight negative tilt
        // prints near 360.
        print(objRot.transform.localEulerAngles.x);
    }

}
