/*
 * Cycles a set of light objects through green, yellow, red and yellow again in a loop, spending
 * pPauseColors seconds in green and red and one second in each yellow. Each phase sets the
 * material colour and local Y position of the main, Rev and Pesh lights, and the green and red
 * phases also toggle which block object is active. The Rev lights always show the opposite of the
 * main ones. Each cycle ends by launching a fresh coroutine for the next cycle.
 */
using UnityEngine;
using System.Collections;

[System.Serializable] 
public class svetofor_object : MonoBehaviour
{
	public Color colorGreen;
	public Color colorYellow;
	public Color colorRed;
	
	public GameObject obj_Svetofor_Block;
	public GameObject obj_Svetofor_Block_Rev;
	
	public GameObject ObjSvetofor;
	public GameObject ObjSvetofor2;
	
	public GameObject ObjSvetoforRev;
	public GameObject ObjSvetoforRev2;
	
	
	public GameObject ObjSvetofor_Pesh;
	public GameObject ObjSvetofor_Pesh2;
	
	public GameObject ObjSvetofor_Pesh_Rev;
	public GameObject ObjSvetofor_Pesh_Rev2;
	
	/// <summary>
	/// Whole seconds spent in green and in red; the yellow phases last one second whatever this is,
	/// and zero makes green and red pass almost at once.
	/// </summary>
	public int pPauseColors;
	
	public void Start() { StartCoroutine(StartChangeColors()); }

	public IEnumerator StartChangeColors(){
		ChangeColorGreen();
		yield return new WaitForSeconds(pPauseColors);
		ChangeColorYellow();
		yield return new WaitForSeconds(1);
		ChangeColorRed();
		yield return new WaitForSeconds(pPauseColors);
		ChangeColorYellow();
		yield return new WaitForSeconds(1);
		// The cycle repeats by starting a new coroutine rather than looping, and this one then
		// ends, so a single chain keeps one cycle running at a time.
		StartChangeAgain();
	}
	
	/// <summary>
	/// localPosition is a struct, so it is copied, changed and written back; setting y on the copy
	/// alone would not move the object.
	/// </summary>
	void SetLocalY(GameObject obj, float y){
		Vector3 pos = obj.transform.localPosition;
		pos.y = y;
		obj.transform.localPosition = pos;
	}
	
public void ChangeColorGreen(){
	ObjSvetofor.GetComponent<Renderer>().material.color = colorGreen;
	ObjSvetofor2.GetComponent<Renderer>().material.color = colorGreen;
	ObjSvetoforRev.GetComponent<Renderer>().material.color = colorRed;
	ObjSvetoforRev2.GetComponent<Renderer>().material.color = colorRed;
	
	// Local Y moves each light to a slot per colour: -0.65 for green, -0.374 for yellow and -0.098
	// for red, and the Rev lights take the opposite slot.
	SetLocalY(ObjSvetofor, -0.65f);
	SetLocalY(ObjSvetofor2, -0.65f);
	SetLocalY(ObjSvetoforRev, -0.098f);
	SetLocalY(ObjSvetoforRev2, -0.098f);
	
	// In green Block is off and Block_Rev on, ChangeColorRed swaps them, and the yellow phase
	// leaves both as they were.
	obj_Svetofor_Block.SetActive(false);
	obj_Svetofor_Block_Rev.SetActive(true);
	
	
	ObjSvetofor_Pesh.GetComponent<Renderer>().material.color = colorRed;
	ObjSvetofor_Pesh2.GetComponent<Renderer>().material.color = colorRed;
	ObjSvetofor_Pesh_Rev.GetComponent<Renderer>().material.color = colorGreen;
	ObjSvetofor_Pesh_Rev2.GetComponent<Renderer>().material.color = colorGreen;
	
	// The Pesh lights have two slots: -3.206 when green and -3.467 when red.
	SetLocalY(ObjSvetofor_Pesh, -3.467f);
	SetLocalY(ObjSvetofor_Pesh2, -3.467f);
	SetLocalY(ObjSvetofor_Pesh_Rev, -3.206f);
	SetLocalY(ObjSvetofor_Pesh_Rev2, -3.206f);
	
}

	
public void ChangeColorYellow(){
	ObjSvetofor.GetComponent<Renderer>().material.color = colorYellow;
	ObjSvetofor2.GetComponent<Renderer>().material.color = colorYellow;
	ObjSvetoforRev.GetComponent<Renderer>().material.color = colorYellow;
	ObjSvetoforRev2.GetComponent<Renderer>().material.color = colorYellow;
	
	SetLocalY(ObjSvetofor, -0.374f);
	SetLocalY(ObjSvetofor2, -0.374f);
	SetLocalY(ObjSvetoforRev, -0.374f);
	SetLocalY(ObjSvetoforRev2, -0.374f);
	
	// Yellow sets every Pesh light to red, so none shows green during either yellow phase.
	ObjSvetofor_Pesh.GetComponent<Renderer>().material.color = colorRed;
	ObjSvetofor_Pesh2.GetComponent<Renderer>().material.color = colorRed;
	ObjSvetofor_Pesh_Rev.GetComponent<Renderer>().material.color = colorRed;
	ObjSvetofor_Pesh_Rev2.GetComponent<Renderer>().material.color = colorRed;
	
	SetLocalY(ObjSvetofor_Pesh, -3.467f);
	SetLocalY(ObjSvetofor_Pesh2, -3.467f);
	SetLocalY(ObjSvetofor_Pesh_Rev, -3.467f);
	SetLocalY(ObjSvetofor_Pesh_Rev2, -3.467f);
}


public void ChangeColorRed(){
	ObjSvetofor.GetComponent<Renderer>().material.color = colorRed;
	ObjSvetofor2.GetComponent<Renderer>().material.color = colorRed;
	ObjSvetoforRev.GetComponent<Renderer>().material.color = colorGreen;
	ObjSvetoforRev2.GetComponent<Renderer>().material.color = colorGreen;

	SetLocalY(ObjSvetofor, -0.098f);
	SetLocalY(ObjSvetofor2, -0.098f);
	SetLocalY(ObjSvetoforRev, -0.65f);
	SetLocalY(ObjSvetoforRev2, -0.65f);
	
	obj_Svetofor_Block.SetActive(true);
	obj_Svetofor_Block_Rev.SetActive(false);
	
	ObjSvetofor_Pesh.GetComponent<Renderer>().material.color = colorGreen;
	ObjSvetofor_Pesh2.GetComponent<Renderer>().material.color = colorGreen;
	ObjSvetofor_Pesh_Rev.GetComponent<Renderer>().material.color = colorRed;
	ObjSvetofor_Pesh_Rev2.GetComponent<Renderer>().material.color = colorRed;

	SetLocalY(ObjSvetofor_Pesh, -3.206f);
	SetLocalY(ObjSvetofor_Pesh2, -3.206f);
	SetLocalY(ObjSvetofor_Pesh_Rev, -3.467f);
	SetLocalY(ObjSvetofor_Pesh_Rev2, -3.467f);
}

	
/// <summary>
/// Each call starts an independent coroutine; a call while a cycle is already running leaves two
/// cycles driving the same objects.
/// </summary>
public void StartChangeAgain() { StartCoroutine(StartChangeColors()); }
	
	
	public void Update(){
	
	}
}
