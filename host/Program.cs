/*
 * Runs the game from a console: Main points PlayerPrefs at a file, builds the scenes, then passes
 * each line of standard input to Commands.Execute and prints the answer. Commands turns each
 * command into one of three things: input queued for the next frame, a direct call on a widget, or
 * a message sent to a scene object. It then steps the engine so the effects run before the next
 * line is read. Objects are looked up only among those active in the hierarchy, by name first and
 * then by tag.
 */
using System.Globalization;
using System.Text;
using Privador.UI;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The console start: builds the game, then reads one command per line from standard input.</summary>
public static class Program
{
	public static void Main(string[] args)
	{
		// The first argument, when given, names the PlayerPrefs file; otherwise playerprefs.json
		// in the working folder is used, and either way it is set before the scenes are built.
		PlayerPrefs.UseFile(args.Length > 0 ? args[0] : Path.Combine(Directory.GetCurrentDirectory(), "playerprefs.json"));
		GameScenes.Setup();
		string line;
		// The loop ends at end of input, on a line that is just quit (surrounding spaces allowed),
		// or once the game has asked to quit.
		while ((line = Console.ReadLine()) != null)
		{
			if (line.Trim() == "quit")
				break;
			// Each command is echoed after "> " before its answer; an empty answer adds no further
			// line.
			Console.WriteLine("> " + line);
			var answer = Commands.Execute(line);
			if (answer.Length > 0)
				Console.WriteLine(answer);
			// This is checked after every command, so a command whose handlers call
			// Application.Quit ends the run once its answer is printed.
			if (EngineHost.QuitRequested)
			{
				Console.WriteLine("Application.Quit called");
				break;
			}
		}
	}
}

/// <summary>The typed commands of JOBS.md, turned into what the user does to the running game.</summary>
public static class Commands
{
	/// <summary>
	/// Seconds counted as one frame when drag and stay turn a duration into a frame count: 0.5
	/// seconds gives 25 frames.
	/// </summary>
	const float Frame = 0.02f;

	public static string Execute(string line)
	{
		// Words are split on spaces with empties dropped, so repeated spaces are harmless; each
		// case checks its word count, and a wrong count falls through to the usage text.
		var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0)
			return "";
		try
		{
			switch (w[0])
			{
				case "show": return Show();
				case "click" when w.Length >= 2: return Click(w[1], w.Length > 2 ? w[2] : null);
				case "wait" when w.Length == 2: EngineHost.Run(Num(w[1])); return "";
				case "key" when w.Length == 2:
					if (!Enum.TryParse(w[1], true, out KeyCode key))
						return "no key named " + w[1];
					// The key is queued and one frame is stepped so the game's Update can see it;
					// names match KeyCode ignoring case, so key escape works.
					Input.QueueKey(key);
					EngineHost.Step();
					return "";
				case "tap" when w.Length == 1:
					Tap();
					EngineHost.Step();
					return "";
				case "drag" when w.Length == 4: return Drag(Num(w[1]), Num(w[2]), Num(w[3]));
				case "hit" when w.Length == 3: return Contact(w[1], w[2], 0, true, false);
				case "stay" when w.Length == 4: return Contact(w[1], w[2], Num(w[3]), true, true);
				case "leave" when w.Length == 3: return Contact(w[1], w[2], 0, false, true);
				case "list" when w.Length <= 2: return List(w.Length > 1 ? w[1] : "");
				case "send" when w.Length >= 3: return Send(w[1], w[2], w.Length > 3 ? w[3] : null);
				case "quit": return "";
			}
			return "unknown command: " + line.Trim() + " (show, click NAME, wait SECONDS, key NAME, tap, drag DX DY SECONDS, hit A B, stay A B SECONDS, leave A B, list [TEXT], send NAME METHOD [ARG], quit)";
		}
		catch (FormatException)
		{
			// Num and bool.Parse throw FormatException on bad numbers or toggle values; it becomes
			// this answer instead of ending the program.
			return "not a number in: " + line.Trim();
		}
	}

	/// <summary>A touch that begins in the next frame (the engine also reports it as a mouse press).</summary>
	static void Tap()
	{
		// Finger 0 begins a touch and mouse button 0 goes down in the same queued frame, so code
		// reading either input sees the tap.
		Input.QueueTouch(new Touch { phase = TouchPhase.Began, fingerId = 0 });
		Input.QueueMouseDown(0);
	}

	/// <summary>
	/// Invariant culture makes 0.5 parse the same under any locale; other text throws
	/// FormatException, which Execute answers.
	/// </summary>
	static float Num(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	/// <summary>
	/// The Unity bool check drops destroyed objects still held in the scene list.
	/// </summary>
	static IEnumerable<GameObject> Active => EngineHost.SceneObjects.Where(g => g && g.activeInHierarchy);

	/// <summary>
	/// A name match anywhere wins over a tag match, so an object named Player is found before one
	/// only tagged Player.
	/// </summary>
	static GameObject Find(string nameOrTag) =>
		Active.FirstOrDefault(g => g.name == nameOrTag) ?? Active.FirstOrDefault(g => g.tag == nameOrTag);

	static string Show()
	{
		var sb = new StringBuilder();
		foreach (var s in Active.SelectMany(g => g.GetComponents<UIScreen>()))
			sb.AppendLine("screen: " + s.name);
		foreach (var p in Active.SelectMany(g => g.GetComponents<UIPopupPanel>()))
			sb.AppendLine("popup: " + p.name);
		foreach (var t in Active.SelectMany(g => g.GetComponents<Text>()).Where(t => t.enabled && t.text.Length > 0))
			sb.AppendLine("  " + t.name + ": " + t.text);
		// Toggles show on or off and sliders their value before saying whether a tap could reach
		// them.
		foreach (var w in Active.SelectMany(g => g.GetComponents<Selectable>()))
			sb.AppendLine("  [" + w.name + "] " + State(w) + (CanPress(w) ? "can be pressed" : "cannot be pressed"));
		return sb.ToString().TrimEnd();
	}

	static string State(Selectable w) =>
		w is Toggle t ? (t.isOn ? "on, " : "off, ") : w is Slider s ? s.value.ToString(CultureInfo.InvariantCulture) + ", " : "";

	/// <summary>A tap reaches a widget when it is interactable and no CanvasGroup above it blocks.</summary>
	static bool CanPress(Selectable s)
	{
		// Disabled or non-interactable widgets fail at once; otherwise every CanvasGroup on the
		// widget or any parent is checked, and one that is not interactable or does not block
		// raycasts stops the press.
		if (!s.enabled || !s.interactable)
			return false;
		for (var t = s.transform; t != null; t = t.parent)
			foreach (var g in t.GetComponents<CanvasGroup>())
				if (!g.interactable || !g.blocksRaycasts)
					return false;
		return true;
	}

	/// <summary>A press lands in a frame after the one that showed the widget, so the frame's Start calls come first.</summary>
	static string Click(string name, string value)
	{
		EngineHost.Step();
		// Among active objects with that name, the first pressable Selectable is used; the answer
		// tells apart no such widget and one that is blocked.
		var widgets = Active.Where(g => g.name == name).SelectMany(g => g.GetComponents<Selectable>()).ToList();
		var w = widgets.FirstOrDefault(CanPress);
		if (w == null)
			return widgets.Count == 0 ? "no active button named " + name : name + " cannot be pressed";
		// PointerOverUI stays true through the tap's frame and is reset only after the second
		// step.
		EngineHost.PointerOverUI = true;
		Tap();
		try
		{
			// Buttons fire onClick; toggles flip unless true or false is given; sliders change
			// only when a value is given, so a slider clicked with no value just gets the tap.
			if (w is Button b)
				b.onClick.Invoke();
			else if (w is Toggle t)
				t.isOn = value == null ? !t.isOn : bool.Parse(value);
			else if (w is Slider sl && value != null)
				sl.value = Num(value);
		}
		catch (Exception e) when (e is not FormatException)
		{
			Debug.LogException(e); // as the engine's event system does: the handler's error is logged, the run goes on
		}
		// The second step runs the frame holding the queued tap and whatever the handler started.
		EngineHost.Step();
		EngineHost.PointerOverUI = false;
		// Buttons answer nothing; toggles and sliders report their new state, such as "Music:
		// off".
		return w is Button ? "" : name + ": " + State(w).TrimEnd(',', ' ');
	}

	static string Drag(float dx, float dy, float seconds)
	{
		// At least two frames, so there is always a Began and an Ended; 0.1 seconds gives 5
		// frames.
		int frames = Math.Max(2, (int)Math.Round(seconds / Frame));
		var pos = new Vector2(0, 0);
		// The move is spread over frames - 1 steps because the first frame does not move: drag 10
		// 0 0.1 gives steps of 2.5 and positions 0, 2.5, 5, 7.5, 10.
		var step = new Vector2(dx / (frames - 1), dy / (frames - 1));
		for (int i = 0; i < frames; i++)
		{
			var phase = i == 0 ? TouchPhase.Began : i == frames - 1 ? TouchPhase.Ended : TouchPhase.Moved;
			var delta = i == 0 ? new Vector2(0, 0) : step;
			pos += delta;
			Input.QueueTouch(new Touch { phase = phase, position = pos, deltaPosition = delta, fingerId = 0 });
			EngineHost.Step();
		}
		return "";
	}

	/// <summary>hit: enter; stay: enter, stay each frame, exit; leave: exit. Each object gets the other's Collider.</summary>
	static string Contact(string a, string b, float seconds, bool enter, bool exit)
	{
		var ga = Find(a);
		var gb = Find(b);
		if (ga == null || gb == null)
			return "no active object named or tagged " + (ga == null ? a : b);
		if (enter)
			Touch2("OnTriggerEnter", ga, gb);
		if (enter && exit)
		{
			// Stay runs round(seconds / Frame) frames and stops early once either object goes
			// inactive, so stay A B 0.1 sends at most 5 OnTriggerStay.
			for (int i = (int)Math.Round(seconds / Frame); i > 0 && ga.activeInHierarchy && gb.activeInHierarchy; i--)
			{
				Touch2("OnTriggerStay", ga, gb);
				EngineHost.Step();
			}
		}
		// Exit is sent only if both objects still exist and are active, so one that disabled
		// itself during the contact gets no exit.
		if (exit && ga && gb && ga.activeInHierarchy && gb.activeInHierarchy)
			Touch2("OnTriggerExit", ga, gb);
		// A final step runs the frame after the last message, so a lone hit also advances one
		// frame.
		EngineHost.Step();
		return "";
	}

	static void Touch2(string message, GameObject a, GameObject b)
	{
		// Colliders are taken from each object or its children, and each side receives the
		// other's, as a trigger callback would.
		Collider ca = a.GetComponentInChildren<Collider>(), cb = b.GetComponentInChildren<Collider>();
		a.SendMessage(message, cb, SendMessageOptions.DontRequireReceiver);
		// The second message is skipped when the first receiver destroyed or deactivated b.
		if (b && b.activeInHierarchy)
			b.SendMessage(message, ca, SendMessageOptions.DontRequireReceiver);
	}

	static string List(string text)
	{
		var sb = new StringBuilder();
		// An empty filter matches every active object; a null tag counts as empty.
		foreach (var g in Active.Where(g => g.name.Contains(text, StringComparison.OrdinalIgnoreCase) || (g.tag ?? "").Contains(text, StringComparison.OrdinalIgnoreCase)))
		{
			var p = g.transform.position;
			sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "{0} [{1}] ({2:0.##}, {3:0.##}, {4:0.##})", g.name, g.tag, p.x, p.y, p.z));
		}
		return sb.Length == 0 ? "no active object holds " + text : sb.ToString().TrimEnd();
	}

	static string Send(string name, string method, string arg)
	{
		var go = Find(name);
		if (go == null)
			return "no active object named or tagged " + name;
		// An argument is tried as bool, then int, then float, and is otherwise passed as text: 1
		// goes as an int, 1.5 as a float, True as a bool.
		if (arg == null)
			go.SendMessage(method);
		else if (bool.TryParse(arg, out var bv))
			go.SendMessage(method, bv);
		else if (int.TryParse(arg, NumberStyles.Integer, CultureInfo.InvariantCulture, out var iv))
			go.SendMessage(method, iv);
		else if (float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out var fv))
			go.SendMessage(method, fv);
		else
			go.SendMessage(method, arg);
		EngineHost.Step();
		return "";
	}
}
