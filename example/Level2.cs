// Level 2, the zombie level.
using UnityEngine;

public static partial class Levels
{
	static void Zombies()
	{
	}
}
