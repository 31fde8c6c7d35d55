// Level 1, the city level.
using UnityEngine;

public static partial class Levels
{
	static void City()
	{
	}
}
