// Level 0, the menu level.
using UnityEngine;

public static partial class Levels
{
	static void Menu()
	{
	}
}
