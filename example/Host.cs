// The commands a user types, run against the engine stand-in.
using System;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class Host
{
	/// <summary>
	/// Numbers are parsed with the invariant culture, so "0.5" reads the same on any machine
	/// locale.
	/// </summary>
	static readonly CultureInfo inv = CultureInfo.InvariantCulture;
	/// <summary>
	/// The only key names the "key" command will press; any other name is refused with a message.
	/// </summary>
	static readonly string[] keys = { "w", "s", "a", "d", "space", "up", "down", "left", "right", "r", "m", "2", "3" };
	static readonly string[] axes = { "0X", "0Y", "1X", "1Y" };

	// Registers the three levels, loads one and runs its first frame.
	public static void Start(int level)
	{
		Engine.Reset();
		Soomla.Store.StoreInventory.Reset();
		Levels.Register();
		Engine.LoadLevel(level);
		Engine.Step();
	}

	public static void Exec(string line)
	{
		// Empty entries are dropped, so runs of spaces still give one word per token, and a blank
		// line does nothing.
		string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		try {
			if (!Run(w)) Engine.Print("unknown command: " + line.Trim());
		} catch (Exception e) when (e is FormatException || e is OverflowException) {
			Engine.Print("bad number in: " + line.Trim());
		} catch (IndexOutOfRangeException) {
			Engine.Print("missing argument in: " + line.Trim());
		}
	}

	static int Int(string s) { return int.Parse(s, inv); }
	static float Float(string s) { return float.Parse(s, inv); }

	static bool Run(string[] w)
	{
		switch (w[0]) {
			case "frames": Engine.Run(Int(w[1])); return true;
			case "key": {
				// The count is parsed before the key is checked. The key is held for n frames,
				// then released, and one more frame lets scripts see the release. For "key w 5", w
				// is down for 5 frames and up in the 6th.
				int n = Int(w[2]);
				if (Array.IndexOf(keys, w[1]) < 0) { Engine.Print("no key " + w[1]); return true; }
				Engine.SetKey(w[1], true);
				Engine.Run(n);
				Engine.SetKey(w[1], false);
				Engine.Step();
				return true;
			}
			case "axis": {
				float v = Float(w[2]);
				if (Array.IndexOf(axes, w[1]) < 0) { Engine.Print("no axis " + w[1]); return true; }
				Engine.SetAxis(w[1], v);
				return true;
			}
			case "touch": return Touch(w);
			case "click": {
				// With no count the press lasts 10 frames. There is then one frame released over
				// the object and one frame with no object under the pointer.
				int n = w.Length > 2 ? Int(w[2]) : 10;
				GameObject go = GameObject.Find(w[1]);
				if (go == null) { Engine.Print("no active object named " + w[1]); return true; }
				Engine.SetMouse(go, true);
				Engine.Run(n);
				Engine.SetMouse(go, false);
				Engine.Step();
				Engine.SetMouse(null, false);
				Engine.Step();
				return true;
			}
			case "gui": {
				// The label is rebuilt from the remaining words, so labels with spaces work. It
				// must appear in brackets in the screen text.
				string label = string.Join(" ", w, 1, w.Length - 1);
				if (!Engine.ScreenText().Contains("[" + label + "]")) { Engine.Print("no button " + label); return true; }
				// The button takes the click in the next frame's OnGUI; the frame after shows the result.
				Engine.ClickGui(label);
				Engine.Run(2);
				return true;
			}
			case "screen": Engine.Print(Engine.ScreenText()); return true;
			case "show": Show(string.Join(" ", w, 1, w.Length - 1)); return true;
			case "load":
				// Only levels 0 to 2 exist.
				if (Int(w[1]) < 0 || Int(w[1]) > 2) { Engine.Print("no level " + w[1]); return true; }
				// The load happens at the end of this frame; the next one is the new level's first.
				Application.LoadLevel(Int(w[1]));
				Engine.Run(2);
				return true;
		}
		return false;
	}

	static bool Touch(string[] w)
	{
		switch (w[1]) {
			case "drag": {
				Vector2 d = new Vector2(Float(w[2]), Float(w[3]));
				int n = Int(w[4]);
				// The finger starts mid-screen and moves by d each frame. "touch drag 5 0 3" gives
				// x = 645, 650, 655. The touches are then cleared without another frame.
				Vector2 p = new Vector2(640, 360);
				for (int i = 0; i < n; i++) {
					p += d;
					Engine.SetTouches(new Touch { fingerId = 0, position = p, deltaPosition = d, phase = TouchPhase.Moved });
					Engine.Step();
				}
				Engine.SetTouches();
				return true;
			}
			case "pinch": {
				float d = Float(w[2]);
				int n = Int(w[3]);
				// The fingers start 80 apart and each moves d/2 outward per frame. With d = 10 and
				// n = 4 they end 120 apart; a negative d pinches in.
				Vector2 a = new Vector2(600, 360), b = new Vector2(680, 360);
				Vector2 da = new Vector2(-d / 2, 0), db = new Vector2(d / 2, 0);
				for (int i = 0; i < n; i++) {
					a += da; b += db;
					Engine.SetTouches(new Touch { fingerId = 0, position = a, deltaPosition = da, phase = TouchPhase.Moved },
						new Touch { fingerId = 1, position = b, deltaPosition = db, phase = TouchPhase.Moved });
					Engine.Step();
				}
				Engine.SetTouches();
				return true;
			}
			case "lift":
				Engine.SetTouches(new Touch { fingerId = 0, position = new Vector2(640, 360), phase = TouchPhase.Ended });
				Engine.Step();
				Engine.SetTouches();
				return true;
		}
		return false;
	}

	// The object's state and its scripts' public fields.
	static void Show(string name)
	{
		GameObject go = Engine.Named(name);
		if (go == null) { Engine.Print("no object named " + name); return; }
		Transform t = go.transform;
		Engine.Print(go.name + " active=" + go.activeInHierarchy + " position=" + t.position + " rotation=" + t.eulerAngles);
		foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>()) {
			StringBuilder sb = new StringBuilder("  " + mb.GetType().Name + (mb.enabled ? "" : " (disabled)") + ":");
			foreach (FieldInfo f in mb.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
				sb.Append(" " + f.Name + "=" + Text(f.GetValue(mb)));
			Engine.Print(sb.ToString());
		}
	}

	static string Text(object v)
	{
		// Unity objects are tested first because a destroyed one is false while not null. Arrays
		// show only their length, and floats show at most two decimals: 0.333 gives "0.33", 2
		// gives "2".
		if (v is UnityEngine.Object o) return o ? o.name : "null";
		if (v == null) return "null";
		if (v is Array a) return "[" + a.Length + "]";
		if (v is float f) return f.ToString("0.##", inv);
		return Convert.ToString(v, inv);
	}
}
