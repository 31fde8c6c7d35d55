// The three levels, built in code from the game's real classes; every other object is a blank
// placeholder.
using UnityEngine;

public static partial class Levels
{
	public static void Register()
	{
		Engine.RegisterLevel(0, Menu);
		Engine.RegisterLevel(1, City);
		Engine.RegisterLevel(2, Zombies);
	}

	// A bare object at a position, under a parent when one is given.
	internal static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent.transform, false);
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	// A box collider of the given size on the object.
	internal static BoxCollider Box(GameObject go, float sx, float sy, float sz, bool trigger = false)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = new Vector3(sx, sy, sz);
		box.isTrigger = trigger;
		return box;
	}

	internal static AudioClip Clip(string name, float length = 1f) { return Engine.Clip(name, length); }
	internal static AnimationClip Anim(string name, float length = 1f) { return Engine.AnimClip(name, length); }
}
