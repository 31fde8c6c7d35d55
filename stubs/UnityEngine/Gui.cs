// Stand-in for the Unity engine: the immediate-mode GUI (GUI, GUILayout, skins and styles).
// Each OnGUI pass writes its elements down as text lines; the host reads them and clicks buttons by label.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ScaleMode { StretchToFill, ScaleToFit }

	public class GUIStyle { }

	public class GUISkin : Object
	{
		public GUIStyle button = new GUIStyle();
	}

	public static class GUI
	{
		// Both go back to their defaults at the start of each frame's GUI pass.
		public static GUISkin skin;
		public static Color color = Color.white;

		// A button is written as [LABEL]; it returns true in the pass that gets the host's click.
		public static bool Button(Rect position, string text) { return Engine.GuiButton(text); }
		public static bool Button(Rect position, string text, GUIStyle style) { return Engine.GuiButton(text); }

		public static void Box(Rect position, string text) { Engine.GuiLine(text); }

		public static void DrawTexture(Rect position, Texture image) { DrawTexture(position, image, ScaleMode.StretchToFill); }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode)
		{
			if (image != null) Engine.GuiLine("<" + image.name + ">");
		}
	}

	// Layout only places elements, so areas and groups write nothing.
	public static class GUILayout
	{
		public static void BeginArea(Rect screenRect) { }
		public static void EndArea() { }
		public static void BeginHorizontal() { }
		public static void EndHorizontal() { }
		public static void BeginVertical() { }
		public static void EndVertical() { }

		public static void Label(string text) { Engine.GuiLine(text); }
	}

	public static partial class Engine
	{
		static List<string> guiLines = new List<string>();
		static List<string> screenLines = new List<string>();
		static List<string> clicks = new List<string>();
		// How many of the clicks were queued before the running GUI pass began.
		static int clicksBefore;
		static GUISkin defaultSkin = new GUISkin();

		// Clicks the IMGUI button labelled label in the next GUI pass.
		public static void ClickGui(string label) { clicks.Add(label); }

		// The last frame's screen: its IMGUI elements in order, then the text of active GUIText and
		// TextMesh objects, one a line.
		public static string ScreenText()
		{
			List<string> lines = new List<string>(screenLines);
			foreach (GameObject go in Scene) {
				if (!go || !go.activeInHierarchy) continue;
				foreach (Component c in go.GetComponents<Component>()) {
					string text = c is GUIText g && g.enabled ? g.text : c is TextMesh t ? t.text : null;
					if (!string.IsNullOrEmpty(text)) lines.Add(text);
				}
			}
			return string.Join("\n", lines);
		}

		internal static void BeginGui()
		{
			guiLines.Clear();
			clicksBefore = clicks.Count;
			GUI.skin = defaultSkin;
			GUI.color = Color.white;
		}

		// A click queued before this pass that no button took is dropped.
		internal static void EndGui()
		{
			screenLines = new List<string>(guiLines);
			clicks.RemoveRange(0, clicksBefore);
			clicksBefore = 0;
		}

		internal static void ResetMedia()
		{
			guiLines.Clear(); screenLines.Clear(); clicks.Clear(); clicksBefore = 0;
		}

		internal static void GuiLine(string text)
		{
			if (!string.IsNullOrEmpty(text)) guiLines.Add(text);
		}

		internal static bool GuiButton(string label)
		{
			GuiLine("[" + label + "]");
			int i = clicks.IndexOf(label);
			if (i < 0) return false;
			clicks.RemoveAt(i);
			if (i < clicksBefore) clicksBefore--;
			return true;
		}
	}
}
