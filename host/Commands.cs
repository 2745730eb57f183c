// Commands: a player's input, one command a line (the host reads them from a file or standard input; tests
// call Run on the scene that Scene.Load built).
//
//   wait S                 frames for S seconds at the target frame rate (Application.targetFrameRate)
//   click NAME             NGUI's press and click on the active object NAME: OnPress(true), OnPress(false), OnClick
//   key K                  KeyCode K (Escape, A) is down for the next frame
//   hit A B / leave A B    A and B start / stop touching: OnTriggerEnter / OnTriggerExit to both
//   send NAME METHOD [ARG] SendMessage to NAME (what the platform or SDK calls); ARG true/false is a bool, else a string
//   show                   what the screen would show, as text (see Show)
//   # ... and blank lines are skipped. Every command but wait and show is followed by one frame.
//
// API for tests: new Commands(output).Run(line); static Find(name), TouchCell("@c,r"), Cell(localPosition) and
// PlayerCell() (map cells), Show() (the text of show), Frames(n) and FrameRate.
//
// NAME (Find) is an active object's name or path ("ResPanel/ResCloseBtn"), a name that lost its "(Clone)"
// ("Player0"), "@c,r" for the pool object in map cell column c, row r ("@+c,r": c columns ahead of the
// player's column), or a tag ("Player", "Star": the active object with that tag furthest left). In click,
// "@c,r" is the touch grid's cell over map cell c,r (a press there places a cube). An unknown name or
// command is reported on the output.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

public class Commands
{
	readonly TextWriter output;

	public Commands(TextWriter output) { this.output = output; }

	public void Run(string line)
	{
		line = line.Trim();
		if (line.Length == 0 || line.StartsWith("#")) return;
		output.WriteLine("> " + line);
		string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		GameObject a, b;
		w[0] = w[0].ToLowerInvariant();
		switch (w[0])
		{
			case "wait":
				if (w.Length == 2 && float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float s)) Frames((int)Math.Round(s * FrameRate));
				else output.WriteLine("usage: wait SECONDS");
				return;
			case "show":
				output.Write(Show());
				return;
			case "key":
				if (w.Length != 2 || !Enum.TryParse(w[1], true, out KeyCode k)) { output.WriteLine("unknown key: " + line); return; }
				Engine.PressKey(k);
				break;
			case "click":
				if (w.Length != 2) { output.WriteLine("usage: click NAME"); return; }
				if ((a = Get(w[1], true)) == null) return;
				a.SendMessage("OnPress", true);
				a.SendMessage("OnPress", false);
				a.SendMessage("OnClick");
				break;
			case "hit":
			case "leave":
				if (w.Length != 3) { output.WriteLine("usage: " + w[0] + " A B"); return; }
				if ((a = Get(w[1])) == null || (b = Get(w[2])) == null) return;
				Engine.Touch(a, b, w[0] == "hit");
				break;
			case "send":
				if (w.Length < 3) { output.WriteLine("usage: send NAME METHOD [ARG]"); return; }
				if ((a = Get(w[1])) == null) return;
				if (w.Length == 3) a.SendMessage(w[2]);
				else a.SendMessage(w[2], bool.TryParse(w[3], out bool flag) ? flag : (object)string.Join(" ", w.Skip(3)));
				break;
			default:
				output.WriteLine("unknown command: " + line);
				return;
		}
		Frames(1);
	}

	// Find, or a report on the output; in click, "@c,r" is the touch grid's cell.
	GameObject Get(string name, bool touch = false)
	{
		GameObject go = touch && name.StartsWith("@") ? TouchCell(name) : Find(name);
		if (go == null) output.WriteLine("no active object: " + name);
		return go;
	}

	public static float FrameRate { get { return Application.targetFrameRate > 0 ? Application.targetFrameRate : 60; } }

	// Runs n frames, or fewer when the game quits.
	public static void Frames(int n)
	{
		for (int i = 0; i < n && !Application.quitRequested; i++) Engine.Frame();
	}

	public static GameObject Find(string name)
	{
		if (name.StartsWith("@"))
		{
			int[] cr = Ints(name);
			for (int i = 0; cr.Length == 2 && i < Scene.Pool.Count; i++)
				if (Cell(Scene.Pool[i].localPosition) == (cr[0], cr[1])) return Scene.Pool[i].gameObject;
			return null;
		}
		return GameObject.Find(name) ?? GameObject.Find(name + "(Clone)")
			?? Engine.Objects.Where(g => g.activeInHierarchy && g.tag == name).OrderBy(g => g.transform.position.x).FirstOrDefault();
	}

	// The touch grid's cell (TouchManager/TouchGroupNN/TouchR) over map cell "@c,r", while the grid is active.
	public static GameObject TouchCell(string at)
	{
		int[] cr = Ints(at);
		Transform grid = TouchManager.Call() != null && TouchManager.Call().gameObject.activeInHierarchy ? TouchManager.Call().transform : null;
		for (int i = 0; grid != null && cr.Length == 2 && i < grid.childCount; i++)
			if (Cell(grid.GetChild(i).localPosition).Item1 == cr[0]) return grid.GetChild(i).Find("Touch" + cr[1])?.gameObject;
		return null;
	}

	// "@c,r", or "@+c,r": c columns ahead of the player's column.
	static int[] Ints(string at)
	{
		bool ahead = at.StartsWith("@+");
		int[] cr = at.Substring(ahead ? 2 : 1).Split(',').Select(p => int.TryParse(p, out int v) ? v : int.MinValue).ToArray();
		if (ahead && cr.Length == 2 && PlayerController.instace != null) cr[0] += PlayerCell().Item1;
		return cr;
	}

	// The map cell that the player's feet are in.
	public static (int, int) PlayerCell()
	{
		Transform map = Scene.Pool.transform;
		Vector3 d = PlayerController.instace.transform.position - map.position;
		return Cell(new Vector3(d.x / map.lossyScale.x, d.y / map.lossyScale.y, 0));
	}

	// The map cell (column, row) of a position in the map's frame (RunManager/MapView).
	public static (int, int) Cell(Vector3 p)
	{
		return ((int)Math.Floor(p.x / 90 + 0.001f), (int)Math.Floor(p.y / 90 + 0.001f));
	}

	// The game state; the player and its cell; the panels on screen (active, not faded out, centre inside the
	// 1280 x 720 screen); every active label with text on screen; the pool's spawned objects as name=tag@column,row.
	public static string Show()
	{
		var sb = new StringBuilder();
		GameAttribute ga = GameAttribute.gameAttribute;
		RunManager run = RunManager.Call();
		sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "state {0}  time {1:0.00}  timeScale {2}  distance {3:0}  speed {4}  score {5}  coins {6}  guide {7}",
			ga.gameState, Time.time, Time.timeScale, run.TravelDistance, ga.speed, ga.score, GameData.LoadGolds(), ga.NewguideBool));
		PlayerController pc = PlayerController.instace;
		if (pc != null)
		{
			var (c, r) = PlayerCell();
			sb.AppendLine("player " + pc.name + " @" + c + "," + r + " " + pc.GetComponent<AnimatorController>().SkeletonAniCon.AnimationName
				+ (pc.transform.Find("GreenBoy").gameObject.activeSelf ? "" : " (hidden)"));
		}
		var live = Engine.Objects.Where(g => g.activeInHierarchy).ToList();
		sb.AppendLine("panels: " + string.Join(", ", live.Where(OnScreen).Select(Path)));
		foreach (GameObject g in live)
		{
			UILabel l = g.GetComponent<UILabel>();
			if (l != null && !string.IsNullOrEmpty(l.text) && Visible(g)) sb.AppendLine("label " + g.name + ": " + l.text);
		}
		sb.Append("spawned " + Scene.Pool.Count + ":");
		for (int i = 0; i < Scene.Pool.Count; i++)
		{
			Transform t = Scene.Pool[i];
			var (c, r) = Cell(t.localPosition);
			sb.Append((i % 8 == 0 ? "\n  " : " ") + t.name + "=" + t.tag + "@" + c + "," + r);
		}
		return sb.AppendLine().ToString();
	}

	static bool OnScreen(GameObject g) { return g.GetComponent<UIPanel>() != null && Visible(g); }

	// Inside the screen, and no panel above it faded out.
	static bool Visible(GameObject g)
	{
		Vector3 w = g.transform.position;
		for (Transform t = g.transform; t != null; t = t.parent)
			if (t.GetComponent<UIPanel>() is UIPanel p && p.alpha <= 0) return false;
		return Math.Abs(w.x) < 1280f / 720f && Math.Abs(w.y) < 1f;
	}

	static string Path(GameObject g)
	{
		string path = g.name;
		for (Transform t = g.transform.parent; t != null && t.gameObject != Scene.Root; t = t.parent) path = t.name + "/" + path;
		return path;
	}
}
