// Stand-in for the engine's input, time, screen, application, log and drawing (UnityEngine is a
// host that is not rebuilt here). The host sets the input state for each frame; what GUI and
// Gizmos draw is written to the console in place of a renderer.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public enum KeyCode { Escape }

	public static class Input {
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static readonly HashSet<string> buttons = new HashSet<string>();
		public static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();

		public static float GetAxis (string axisName){ return axes.GetValueOrDefault(axisName); }
		public static bool GetButton (string buttonName){ return buttons.Contains(buttonName); }
		public static bool GetKeyUp (KeyCode key){ return keysUp.Contains(key); }
	}

	public static class Time {
		public static float deltaTime;
	}

	public static class Screen {
		public static int width, height;
		public static bool lockCursor, showCursor = true;
	}

	public static class Application {
		// Set by Quit; the host's frame loop stops on it.
		public static bool hasQuit;
		public static void Quit (){ hasQuit = true; }
	}

	public static class Debug {
		public static void Log (object message, Object context){ Console.WriteLine(message); }
		public static void LogWarning (object message){ Console.WriteLine(message); }
		public static void LogError (object message){ Console.WriteLine(message); }
	}

	public static class GUI {
		public static void DrawTexture (Rect position, Texture2D image){ Console.WriteLine("GUI.DrawTexture " + position); }
	}

	public static class Gizmos {
		public static Color color;
		public static void DrawLine (Vector3 from, Vector3 to){ Console.WriteLine($"Gizmos.DrawLine {color} {from} {to}"); }
		public static void DrawIcon (Vector3 center, string name){ Console.WriteLine($"Gizmos.DrawIcon {name} {center}"); }
	}
}
