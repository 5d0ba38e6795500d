// Stand-in for the Unity engine: the text-mode player, the host's side of the frame loop. It
// takes one command a line and prints the screen after each: the scene and frame, what the
// latest frame drew, each TextMesh, and what was heard since the last print.
using System;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public class Player
	{
		public void Run(TextReader input, TextWriter output)
		{
			output.Write(Start());
			string line;
			while (!Engine.quit && (line = input.ReadLine()) != null)
			{
				output.Write(Do(line));
				if (line.Trim() == "quit") break;
			}
		}

		public string Start()
		{
			Frames(1);
			return Show();
		}

		public string Do(string line)
		{
			string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) return Show();
			switch (w[0])
			{
				case "wait": Frames(w.Length > 1 ? int.Parse(w[1]) : 1); break;
				case "click":
					Engine.click = new Vector2(Number(w[1]), Number(w[2]));
					Frames(2);
					break;
				case "key":
					Input.down.Add(w[1]);
					Input.held.Add(w[1]);
					Frames(w.Length > 2 ? int.Parse(w[2]) : 1);
					Input.held.Remove(w[1]);
					break;
				case "tilt": Input.acceleration = new Vector3(Number(w[1]), Number(w[2]), 0); break;
				case "touch":
					Input.SetTouch(int.Parse(w[1]), new Vector2(Number(w[2]), Number(w[3])));
					Frames(1);
					break;
				case "lift":
					Input.Lift(int.Parse(w[1]));
					Frames(1);
					break;
				case "press":
				case "release":
					// Unlike Unity's event system, which finds the pointer's target by raycasting
					// from its screen position, this picks the object by name and calls every
					// matching pointer handler on it directly, before the frame runs, with an
					// empty PointerEventData.
					GameObject ui = GameObject.Find(w[1]);
					if (ui != null)
						foreach (Component c in ui.components.ToArray())
						{
							if (w[0] == "press" && c is IPointerDownHandler d) d.OnPointerDown(new PointerEventData());
							if (w[0] == "release" && c is IPointerUpHandler u) u.OnPointerUp(new PointerEventData());
						}
					Frames(1);
					break;
				case "send":
					GameObject target = GameObject.Find(w[1]);
					if (target != null) target.SendMessage(w[2]);
					Frames(1);
					break;
				case "objects": return Objects();
				case "quit": Engine.quit = true; return "";
				default: return "unknown command: " + w[0] + "\n";
			}
			return Show();
		}

		private static void Frames(int n)
		{
			for (int i = 0; i < n && !Engine.quit; i++) Engine.Frame();
			if (Engine.loadedLastFrame && !Engine.quit) Engine.Frame();
		}

		private static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

		public static string Show()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("scene ").Append(Application.loadedLevelName).Append(" frame ").Append(Engine.frameCount).Append('\n');
			foreach (string line in Engine.drawn) sb.Append(line).Append('\n');
			foreach (GameObject go in Engine.objects)
			{
				TextMesh text = go.GetComponent<TextMesh>();
				if (text != null) sb.Append("text3d \"").Append(text.text).Append("\"\n");
			}
			foreach (string line in Engine.heard) sb.Append(line).Append('\n');
			Engine.heard.Clear();
			return sb.ToString();
		}

		private static string Objects()
		{
			StringBuilder sb = new StringBuilder();
			foreach (GameObject go in Engine.objects)
				sb.Append(go.name).Append(" [").Append(go.tag).Append("] ").Append(go.transform.position).Append('\n');
			return sb.ToString();
		}
	}
}
