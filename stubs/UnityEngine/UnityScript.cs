// Stand-in for the UnityScript runtime pieces that Unity ships beside the engine
// (Boo.Lang.Runtime and UnityScript.Lang), as the converted scripts call them.
using System;
using System.Collections;

namespace Boo.Lang { }

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		// Converts a value to the type asked for, or fails as a cast would.
		public static object Coerce(object value, Type toType)
		{
			if (value == null || toType.IsInstanceOfType(value)) return value;
			return Convert.ChangeType(value, toType);
		}
	}
}

namespace UnityScript.Lang
{
	public static class UnityRuntimeServices
	{
		public static IEnumerator GetEnumerator(object obj)
		{
			if (obj is IEnumerable e) return e.GetEnumerator();
			return new object[] { obj }.GetEnumerator();
		}

		// Writes a loop variable back into the collection: a Transform's children need no write.
		public static void Update(IEnumerator e, object newValue) { }
	}
}
