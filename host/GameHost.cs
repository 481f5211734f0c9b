// The start program's engine part: a fresh game (as a new process would have it), the scenes
// registered, the typed commands turned into touches, keys and frames, and the screen printed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

namespace Host
{
	public partial class GameHost
	{
		readonly StringBuilder log = new StringBuilder();
		public bool Ended { get; private set; }

		public GameHost()
		{
			CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
			CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		}

		// A new start of the game: what a new process holds, then the first scene (0 unless given).
		public void Boot(int scene = GlobalDefine.UI_Scene)
		{
			Engine.Reset();
			ResetStatics(typeof(CSVData).Assembly);
			PlayerPrefs.Reload();
			AndroidController.Calls.Clear();
			Scenes.Register();
			Engine.Start(scene);
		}

		// The game's static fields start over, as in a new process: their first values are kept at the
		// first start and put back at each later one.
		static List<(FieldInfo field, object value)> firstStatics;
		static void ResetStatics(Assembly asm)
		{
			if (firstStatics == null)
			{
				firstStatics = new List<(FieldInfo, object)>();
				foreach (Type t in asm.GetTypes())
				{
					if (t.IsGenericTypeDefinition) continue;
					System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(t.TypeHandle);
					foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!f.IsLiteral && !f.IsInitOnly) firstStatics.Add((f, Copy(f.GetValue(null))));
				}
			}
			foreach (var s in firstStatics) s.field.SetValue(null, Copy(s.value));
		}
		static object Copy(object v)
		{
			if (v is Array) return ((Array)v).Clone();
			if (v is System.Collections.IList && v.GetType().IsGenericType) return Activator.CreateInstance(v.GetType(), v);
			return v;
		}

		// Ends the game as the phone does: every object is destroyed (their OnDestroy saves).
		public void Shutdown()
		{
			if (!Ended) Application.Quit();
			Engine.Reset();
			Ended = true;
		}

		public string Do(string line)
		{
			string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0 || w[0].StartsWith("#")) return "";
			StringBuilder o = new StringBuilder();
			Action<string> capture = s => o.AppendLine(s);
			Debug.Logged += capture;
			try { Run(w, o); }
			finally { Debug.Logged -= capture; }
			return o.ToString();
		}

		void Run(string[] w, StringBuilder o)
		{
			switch (w[0])
			{
				case "tap" when w.Length == 1:
					Tap();
					break;
				case "tap":
				case "press":
				case "drag":
					{
						GameObject go = FindTouchable(w[1]);
						if (go == null) { o.AppendLine("nothing to " + w[0] + " named " + w[1]); return; }
						if (w[0] == "tap") UICamera.Click(go);
						else if (w[0] == "press") { UICamera.Press(go, true); Engine.Step(); UICamera.Press(go, false); }
						else Drag(go, float.Parse(w[2]), float.Parse(w[3]));
						Engine.Step();
						break;
					}
				case "swipe":
					Swipe(w[1]);
					break;
				case "tilt":
					// The phone rolled by that many degrees (right positive): gravity as the accelerometer reads it.
					double roll = double.Parse(w[1], CultureInfo.InvariantCulture) * Math.PI / 180.0;
					Input.acceleration = new Vector3(0f, (float)-Math.Sin(roll), (float)-Math.Cos(roll));
					Engine.Step();
					break;
				case "key":
					Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true));
					Engine.Step();
					break;
				case "wait":
					Engine.Run(float.Parse(w[1], CultureInfo.InvariantCulture));
					break;
				case "screen":
					o.Append(Screen());
					break;
				case "quit":
					Application.Quit();
					break;
				default:
					o.AppendLine("unknown command: " + w[0]);
					break;
			}
			if (Engine.QuitRequested) { Shutdown(); o.AppendLine("quit"); }
		}

		// A drag: press, the finger moving over a few frames, release.
		void Drag(GameObject go, float dx, float dy)
		{
			const int steps = 5;
			Vector2 start = new Vector2(UnityEngine.Screen.width / 2f, UnityEngine.Screen.height / 2f), step = new Vector2(dx / steps, dy / steps);
			UICamera.Press(go, true);
			Input.SetTouches(new Touch { position = start, phase = TouchPhase.Began });
			Engine.Step();
			for (int i = 1; i <= steps; i++)
			{
				UICamera.Drag(go, step);
				Input.SetTouches(new Touch { position = start + step * i, deltaPosition = step, phase = TouchPhase.Moved });
				Engine.Step();
			}
			Input.SetTouches(new Touch { position = start + step * steps, phase = TouchPhase.Ended });
			UICamera.Press(go, false);
		}

		// A swipe: a finger down, moving fast in one direction over a few frames, then up.
		void Swipe(string dir)
		{
			Vector2 d = dir == "left" ? new Vector2(-1f, 0f) : dir == "right" ? new Vector2(1f, 0f) : dir == "up" ? new Vector2(0f, 1f) : new Vector2(0f, -1f);
			Vector2 p = new Vector2(UnityEngine.Screen.width / 2f, UnityEngine.Screen.height / 2f);
			Input.SetTouches(new Touch { position = p, phase = TouchPhase.Began });
			Engine.Step();
			for (int i = 0; i < 3; i++)
			{
				Vector2 delta = d * 60f;
				p += delta;
				Input.SetTouches(new Touch { position = p, deltaPosition = delta, phase = TouchPhase.Moved });
				Engine.Step();
			}
			Input.SetTouches(new Touch { position = p, phase = TouchPhase.Ended });
			Engine.Step();
		}

		// A tap on the screen itself: a finger down and up again on the same spot.
		void Tap()
		{
			Vector2 p = new Vector2(UnityEngine.Screen.width / 2f, UnityEngine.Screen.height / 2f);
			Input.SetTouches(new Touch { position = p, phase = TouchPhase.Began });
			Engine.Step();
			Input.SetTouches(new Touch { position = p, phase = TouchPhase.Ended });
			Engine.Step();
		}

		static bool PathMatches(GameObject go, string[] parts)
		{
			if (go.name != parts[parts.Length - 1]) return false;
			Transform t = go.transform.parent;
			for (int i = parts.Length - 2; i >= 0; i--)
			{
				while (t != null && t.name != parts[i]) t = t.parent;
				if (t == null) return false;
				t = t.parent;
			}
			return true;
		}

		public static GameObject FindTouchable(string path)
		{
			string[] parts = path.Split('/');
			List<GameObject> found = Engine.Objects.Where(g => g.activeInHierarchy && PathMatches(g, parts)).ToList();
			return found.FirstOrDefault(UICamera.CanTouch) ?? found.FirstOrDefault();
		}

		static bool Tappable(GameObject go)
		{
			if (!UICamera.CanTouch(go)) return false;
			UIEventListener l = go.GetComponent<UIEventListener>();
			if (l != null && (l.onClick != null || l.onPress != null)) return true;
			foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
				foreach (string m in new[] { "OnClick", "OnPress", "OnDrag" })
					if (mb.GetType().GetMethod(m, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null) return true;
			return false;
		}

		// What a player would see: the open windows, the labels shown, what can be tapped, and in a
		// run the rider's state.
		public string Screen()
		{
			StringBuilder o = new StringBuilder();
			GameObject[] live = Engine.Objects.Where(g => g.activeInHierarchy).ToArray();
			o.AppendLine("scene: " + Application.loadedLevel);
			List<string> wins = new List<string>();
			foreach (GameObject g in live)
				foreach (WindowBase win in g.GetComponents<WindowBase>())
					if (win.isShowing && win.view != null && win.view.gameObject.activeInHierarchy) wins.Add(win.GetType().Name);
			o.AppendLine("windows: " + string.Join(", ", wins));
			foreach (GameObject g in live)
			{
				UILabel label = g.GetComponent<UILabel>();
				if (label != null && label.enabled && !string.IsNullOrEmpty(label.text)) o.AppendLine("  " + g.name + ": " + label.text.Replace("\n", " / "));
			}
			o.AppendLine("tap: " + string.Join(" ", live.Where(Tappable).Select(g => g.name).Distinct()));
			o.Append(LevelMap(live));
			PlayerController pc = live.Select(g => g.GetComponent<PlayerController>()).FirstOrDefault(c => c != null);
			if (pc != null)
			{
				PlayerState ps = pc.GetComponent<PlayerState>();
				o.AppendLine(string.Format(CultureInfo.InvariantCulture, "rider: lane {0} height {1:0.0} z {2:0.0} state {3}", pc.positionStand, pc.transform.position.y, pc.transform.position.z, pc.fsm == null ? "-" : pc.fsm.CurrentStateID.ToString()));
				if (ps != null) o.AppendLine("coins " + ps.coin + " score " + ps.score);
			}
			return o.ToString();
		}
	}
}
