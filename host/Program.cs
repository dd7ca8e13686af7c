// Host program: does the Unity engine's part for the race scene. It builds the scene as the
// inspector wires it, runs 1/50 s frames, feeds keys, clicks and collisions from standard input,
// and prints after each frame what changed.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public class Host
{
	static readonly string[] buttons = { "geriSayimButton", "Pause", "MainMenu", "Retry" };

	TextWriter output;

	geriSayim g;

	kameraAanimasyon k;

	GameObject[] shown;

	string[] last = new string[0];

	int frame;

	bool done;

	public static void Main()
	{
		new Host(Console.Out).Run(Console.In);
	}

	public Host(TextWriter output)
	{
		this.output = output;
		// float.Parse in Run and the number formatting in Show use the invariant culture, so "0.5"
		// parses and times print with a dot on any machine locale.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// Screen.sleepTimeout is static, so without this reset a value left by an earlier Host in
		// the same process would show in this one's first Show.
		Screen.sleepTimeout = SleepTimeout.SystemSetting;
		Build();
	}

	static GameObject Make(string name, bool active)
	{
		GameObject o = new GameObject(name);
		o.SetActive(active);
		return o;
	}

	void Build()
	{
		// The request is cleared along with the scene because Build ends with Show: a level still
		// asked for would make Show call Build again, over and over.
		GameObject.scene.Clear();
		Application.asked = null;
		GameObject race = new GameObject("race");
		g = race.AddComponent<geriSayim>();
		race.AddComponent<AudioSource>();
		g.i = Make("i", true).AddComponent<TextMesh>();
		g.sureYazi = Make("sureYazi", true).AddComponent<TextMesh>();
		g.ses1 = new AudioClip { name = "ses1" };
		g.ses2 = new AudioClip { name = "ses2" };
		// The order of this array is the order in which Show prints the on/off entries, and the
		// flags given to Make are the states the first snapshot records.
		shown = new[] { g.animasyonCamera = Make("animasyonCamera", true), g.arabaCamera = Make("arabaCamera", false),
			g.OyunButtonlar = Make("OyunButtonlar", true), g.ustBar = Make("ustBar", true), g.arabaSesler = Make("arabaSesler", true),
			g.PauseButtonlar = Make("PauseButtonlar", false), g.finalObje = Make("finalObje", false),
			g.Son10Saniye = Make("Son10Saniye", false), g.loading = Make("loading", false) };
		g.arabaCamera.AddComponent<Camera>().fieldOfView = 67f;
		k = Make("car", true).AddComponent<kameraAanimasyon>();
		// Show reads the field of view through k.kamera, so it relies on this being the object
		// that holds the Camera.
		k.kamera = g.arabaCamera;
		k.Alev = Make("Alev", true);
		// StartCoroutine runs the body up to its first yield at once; the waits it yields only
		// start counting down from the next RunCoroutines.
		g.StartCoroutine(g.Start());
		Show();
	}

	public void Run(TextReader input)
	{
		string line;
		while (!done && (line = input.ReadLine()) != null)
		{
			// An empty line leaves w empty, so w[0] throws IndexOutOfRangeException and is
			// reported as an unknown command.
			string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			try
			{
				if (w[0] == "wait")
				{
					Frames(float.Parse(w[1]));
				}
				else if (w[0] == "key" && w[1] == "escape")
				{
					Input.held.Add(KeyCode.Escape);
					// The key stays down for the whole span, one frame by default; "key escape 1"
					// holds it for 50 frames, then releases it so the next command sees it up.
					Frames(w.Length > 2 ? float.Parse(w[2]) : 0.02f);
					Input.held.Remove(KeyCode.Escape);
				}
				else if (w[0] == "click" && buttons.Contains(w[1]))
				{
					// A click runs between frames: no time passes and its changes print with the
					// current frame's time.
					typeof(geriSayim).GetMethod(w[1]).Invoke(g, null);
					Show();
				}
				else if (w[0] == "hit" || w[0] == "stay")
				{
					GameObject other = Make("other", true);
					other.tag = w[1];
					Collision c = new Collision { collider = other.AddComponent<Collider>(), transform = other.transform };
					// The contacts are default points, and the "other" object stays in the scene
					// list.
					c.contacts = new ContactPoint[int.Parse(w[2])];
					if (w[0] == "hit")
					{
						k.OnCollisionEnter(c);
					}
					else
					{
						k.OnCollisionStay(c);
					}
					Show();
				}
				else
				{
					throw new FormatException();
				}
			}
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
			{
				output.WriteLine("unknown command or button: " + line);
			}
		}
	}

	void Frames(float seconds)
	{
		// Seconds round to whole 1/50 s frames: "wait 6" runs 300 frames, and "wait 0.01" gives
		// 0.5, which rounds to even, so no frame runs.
		for (int n = (int)Math.Round(seconds * 50); n > 0 && !done; n--)
		{
			Time.deltaTime = 0.02f * Time.timeScale;
			g.Update();
			k.Update();
			// Coroutines resume after both Updates, each frame, as RunCoroutines expects.
			g.RunCoroutines();
			k.RunCoroutines();
			frame++;
			Show();
		}
	}

	// Prints what changed since the last call, then loads a level that was asked for.
	void Show()
	{
		string[] now = new[] { "i=" + g.i.text, "sureYazi=" + g.sureYazi.text, "timeScale=" + Time.timeScale,
			"sleepTimeout=" + Screen.sleepTimeout, "fov=" + k.kamera.GetComponent<Camera>().fieldOfView.ToString("0.0"),
			"height=" + k.kamera.transform.position.y.ToString("0.00"),
			"sparks=" + GameObject.scene.Count(o => o.name == "Alev(Clone)") }
			.Concat(shown.Select(o => o.name + (o.active ? "=on" : "=off"))).ToArray();
		AudioSource a = g.GetComponent<AudioSource>();
		// Entries compare by position. With last empty every entry counts as changed, and each
		// sound played since the last call prints once, since played is then cleared.
		string changed = string.Concat(now.Where((s, n) => n >= last.Length || s != last[n]).Select(s => " " + s))
			+ string.Concat(a.played.Select(c => " sound=" + c.name));
		a.played.Clear();
		last = now;
		if (Application.asked != null)
		{
			changed += " level=" + Application.asked;
		}
		if (changed != "")
		{
			// The time is frames times 0.02, so frame 53 prints "1.06"; frame is never reset, so
			// after a rebuild the time keeps running.
			output.WriteLine((frame * 0.02).ToString("0.00") + changed);
		}
		if (Application.asked == "lobby")
		{
			output.WriteLine("lobby loaded: the main menu is another scene; the run ends");
			done = true;
		}
		else if (Application.asked != null)
		{
			// Any other level, such as "0" from LoadLevel(int), rebuilds the scene; Build's own
			// Show then prints a second line with the same time.
			Build();
		}
	}
}
