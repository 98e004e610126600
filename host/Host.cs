// The start's command loop: each line typed is one command for the engine stand-in (UnityEngine.Hosting).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Hosting;

public class Host
{
	public const string Help = @"commands, one a line:
  frames N              run N frames (1/30 s of game time each at timeScale 1)
  press KEY             press and release a key (A, D, F, G, R, W, Z, Escape)
  keydown KEY | keyup KEY | hold KEY N
  click X Y             mouse click at a screen point (pixels, y from the top)
  tap X Y               finger tap at a screen point (touch and mouse together)
  drag X1 Y1 X2 Y2 [N]  finger drag in N steps
  tapobject NAME        tap an object (name or path) where the main camera sees it
  tapbutton NAME        tap the GUI button of the last frame with that text or background texture
  type TEXT             type into the text field that has the keyboard (\b takes back a character)
  screen                what the last frame drew: GUI labels, buttons, textures and TextMesh texts
  prefs | objects       the PlayerPrefs, the live objects
  quit                  quit the application (OnApplicationQuit, PlayerPrefs saved)";

	readonly TextWriter output;

	public Host(TextWriter output)
	{
		this.output = output;
		// The default folder is set only when none is set yet. A later assignment to
		// Runtime.LayoutFolder, such as the --layouts option, still replaces it.
		if (Runtime.LayoutFolder == null)
			Runtime.LayoutFolder = Path.Combine(AppContext.BaseDirectory, "layouts");
	}

	public bool HasQuit { get { return Runtime.HasQuit; } }

	public void Start(int width, int height)
	{
		// Output is routed before Runtime.Start so that anything printed while the scene starts
		// reaches this writer.
		Runtime.Output = output.WriteLine;
		Runtime.Start(width, height);
	}

	public void Frames(int n)
	{
		// The loop stops as soon as the application has quit, so it may run fewer frames than n.
		for (int i = 0; i < n && !Runtime.HasQuit; i++)
			Runtime.Frame();
	}

	/// <summary>
	/// The invariant culture makes "1.5" parse as one and a half on every machine locale.
	/// </summary>
	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	/// <summary>
	/// Key names ignore case, so "escape" works. An unknown name throws ArgumentException, which
	/// the catch below reports.
	/// </summary>
	static KeyCode Key(string s) { return (KeyCode)Enum.Parse(typeof(KeyCode), s, true); }

	/// <summary>Runs one command; input commands run the frames their input takes.</summary>
	public void Execute(string line)
	{
		string[] a = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		// Blank lines and lines starting with # do nothing.
		if (a.Length == 0 || a[0].StartsWith("#"))
			return;
		try
		{
			switch (a[0].ToLowerInvariant())
			{
				// This returns instead of breaking, so it skips the Frames(Inputs.FramesPending)
				// call after the switch.
				case "frames": Frames(int.Parse(a[1])); return;
				case "press": Inputs.Press(Key(a[1])); break;
				case "keydown": Inputs.KeyDown(Key(a[1])); break;
				case "keyup": Inputs.KeyUp(Key(a[1])); break;
				case "hold":
					Inputs.KeyDown(Key(a[1]));
					// The frames the key-down still has queued run first, then N more, and only
					// then is the key released.
					Frames(Inputs.FramesPending + int.Parse(a[2]));
					Inputs.KeyUp(Key(a[1]));
					break;
				case "click": Inputs.Click(F(a[1]), F(a[2])); break;
				case "tap": Inputs.Tap(F(a[1]), F(a[2])); break;
				// A drag with no step count uses 5 steps.
				case "drag": Inputs.Drag(F(a[1]), F(a[2]), F(a[3]), F(a[4]), a.Length > 5 ? int.Parse(a[5]) : 5); break;
				case "tapobject":
					// The name is the rest of the line, not a[1], so names with spaces can be
					// tapped.
					string name = line.Trim().Substring(a[0].Length).Trim();
					GameObject g = GameObject.Find(name);
					Vector2? p = g == null ? null : Inputs.ScreenPointOf(g);
					if (p == null)
					{
						output.WriteLine("no object " + name + " in view");
						return;
					}
					Inputs.Tap(p.Value.x, p.Value.y);
					break;
				case "tapbutton":
					string label = line.Trim().Substring(a[0].Length).Trim();
					// LastOrDefault takes the match drawn last, which is the button on top, as
					// GuiButton answers clicks.
					Drawn b = Drawn.LastFrame.LastOrDefault(d => d.Kind == "Button" && (d.Text == label || d.Texture == label));
					if (b == null)
					{
						output.WriteLine("no button " + label + " on the screen");
						return;
					}
					Inputs.Tap(b.Rect.center.x, b.Rect.center.y);
					break;
				// Inner spaces are kept. The two characters \b become a real backspace character.
				case "type": Inputs.Type(line.Trim().Substring(a[0].Length).TrimStart(' ').Replace("\\b", "\b")); break;
				case "screen": Screen(); return;
				case "prefs":
					foreach (var kv in PlayerPrefs.All.OrderBy(k => k.Key, StringComparer.Ordinal))
						output.WriteLine(kv.Key + " = " + kv.Value);
					return;
				case "objects":
					// Only root objects are listed here; Objects recurses into their children.
					foreach (GameObject root in Runtime.LiveObjects.Where(o => o.transform.parent == null))
						Objects(root.transform, "");
					return;
				case "quit":
					Application.Quit();
					// One frame runs after Application.Quit so the quit is carried out within this
					// command.
					Frames(1);
					return;
				case "help": output.WriteLine(Help); return;
				default: output.WriteLine("unknown command " + a[0] + " (help lists them)"); return;
			}
			// Input commands reach this line by break and run the frames their queued input needs.
			Frames(Inputs.FramesPending);
		}
		catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
		{
			// Missing arguments, unparsable numbers and unknown key names all end up here.
			output.WriteLine("bad command: " + line.Trim() + " (help lists them)");
		}
	}

	void Screen()
	{
		foreach (Drawn d in Drawn.LastFrame)
			output.WriteLine(d);
		foreach (GameObject g in Runtime.LiveObjects.Where(o => o.active))
		{
			TextMesh t = g.GetComponent<TextMesh>();
			// A TextMesh on an object with no renderer counts as shown; one whose renderer is
			// disabled is left out.
			if (t != null && (g.renderer == null || g.renderer.enabled))
				output.WriteLine("TextMesh " + g.name + " \"" + t.text + "\"");
		}
	}

	void Objects(Transform t, string indent)
	{
		// Each nesting level adds two spaces. Components are listed by their type name.
		output.WriteLine(indent + t.name + (t.gameObject.active ? "" : " (inactive)") + " [" + string.Join(", ", Runtime.ComponentsOf(t.gameObject).Select(c => c.GetType().Name)) + "]");
		foreach (Transform c in t)
			Objects(c, indent + "  ");
	}
}
