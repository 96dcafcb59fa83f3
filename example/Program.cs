// The start: builds each scene's objects in code, with blank placeholders for art, skins and sounds, and plays
// frames through the engine stand-in from commands typed on standard input (see README).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Example
{
	/// <summary>
	/// Frame length in seconds for every input command and the default for "frames"; 0.02 s gives
	/// 50 frames per simulated second.
	/// </summary>
	const float Step = 0.02f;
	/// <summary>
	/// The name Build got last, printed by Show; after a scene load it is the loaded level's index
	/// as text, such as "5".
	/// </summary>
	static string _scene;

	static void Main (string[] args)
	{
		// Makes float and Vector3 text in the output, and int.Parse of prefs, behave the same on
		// every machine, with a dot as the decimal sign.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Start(args.Length > 0 ? args[0] : "menu");
		for (string line; (line = Console.ReadLine()) != null;)
		{
			// A parse error, unknown command, missing word (w[1] past the end) or Find with no
			// match is printed and reading goes on; any other exception ends the program.
			try
			{
				Run(line);
			}
			catch (Exception e) when (e is FormatException or ArgumentException or InvalidOperationException or IndexOutOfRangeException)
			{
				Console.WriteLine($"bad command '{line}': {e.Message}");
			}
		}
	}

	// A fresh engine with this scene: menu, highscores, ads, credits, end, or a scene index.
	public static void Start (string scene)
	{
		Engine.Reset();
		Build(scene);
	}

	public static void Run (string line)
	{
		// Runs of spaces are dropped, so a blank line gives no words and FirstOrDefault gives
		// null.
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// Word i as a float, or the default when the line is shorter; a word that is not a number
		// throws FormatException.
		float Number (int i, float otherwise = 0) => w.Length > i ? float.Parse(w[i], CultureInfo.InvariantCulture) : otherwise;
		switch (w.FirstOrDefault())
		{
			case null:
				break;
			case "frames":
				// The count is a float compared with i, so "frames 2.5" runs 3 frames, and "frames
				// 10 0.1" runs 10 frames of 0.1 s.
				for (int i = 0; i < Number(1, 1); i++)
					Frame(Number(2, Step));
				break;
			case "click":
				Frame(Step, click: new Vector2(Number(1), Number(2)));
				break;
			case "type":
				// The words are joined again with single spaces; "type" alone gives an empty
				// string, not null, so it still replaces the focused field's text.
				Frame(Step, typed: string.Join(" ", w.Skip(1)));
				break;
			case "key":
				// Enum.Parse is case-sensitive here: "Space" works, "space" throws
				// ArgumentException.
				Frame(Step, key: Enum.Parse<KeyCode>(w[1]));
				break;
			case "touch":
				Frame(Step, touch: new Touch { phase = Enum.Parse<TouchPhase>(w[1]), position = new Vector2(Number(2), Number(3)) });
				break;
			case "tilt":
				// Tilt and axis only change state kept for later frames; no frame runs.
				Engine.tilt = Number(1);
				break;
			case "axis":
				Engine.axis = Number(1);
				break;
			case "pref":
				// A dot picks the stored type: "pref volume 0.5" stores a float, "pref level 3" an
				// int, and GetInt or GetFloat return only a value of their own type.
				if (w[2].Contains('.'))
					PlayerPrefs.SetFloat(w[1], Number(2));
				else
					PlayerPrefs.SetInt(w[1], int.Parse(w[2]));
				break;
			case "hit":
				GameObject target = Find(w[1]), other = Find(w[2]);
				target.SendMessage("OnCollisionEnter", new Collision(other));
				// Exit is sent only if the other object still exists after the Enter handlers ran,
				// since a destroyed Object tests false.
				if (other)
					target.SendMessage("OnCollisionExit", new Collision(other));
				break;
			case "show":
				Show();
				break;
			default:
				throw new ArgumentException("unknown command");
		}
	}

	/// <summary>
	/// Exact name match among objects in the scene; prefabs are not in it, and no match throws
	/// InvalidOperationException.
	/// </summary>
	static GameObject Find (string name) => Engine.scene.First(g => g.name == name);

	// The engine's part the stand-in leaves to its host: a scene load builds the new scene after the frame.
	static void Frame (float step, Vector2? click = null, string typed = null, KeyCode? key = null, Touch? touch = null)
	{
		// True means the load already destroyed every object not kept, so the new level, say index
		// 5, is built as scene "5".
		if (Engine.Frame(step, click, typed, key, touch))
			Build(Application.loadedLevel.ToString());
	}

	static void Build (string scene)
	{
		_scene = scene;
		switch (scene)
		{
			case "menu":
			case "0":
				// A prefab out of the scene, tagged first because Instantiate copies the tag onto
				// each copy.
				GameObject master = Prefab("LevelMaster");
				master.tag = "LevelMaster";
				master.AddComponent<LevelMaster>();
				Add<MainMenu>("MainMenu").levelMasterPrefab = master.transform;
				break;
			case "1":
			case "23":
				LoadScreen load = Add<LoadScreen>("LoadScreen");
				load.tiltMessage = new GameObject("TiltMessage").transform;
				load.touchMessage = new GameObject("TouchMessage").transform;
				break;
			case "highscores":
				Add<HighScoreDisplay>("HighScoreDisplay");
				Add<iXHighScoreBinding>("HighScores");
				break;
			case "ads":
				Add<MobclixTest>("MobclixTest");
				break;
			case "credits":
				Add<ScrollingCredits>("Credits").myGUICredits = Enumerable.Range(0, 3)
					.Select(i => Add<GUIText>("Credit" + (i + 1), 0.5f, -0.5f * i, 1)).ToArray();
				break;
			case "end":
				EndGameRedux end = Add<EndGameRedux>("EndGameRedux");
				end.gameObject.AddComponent<AudioSource>();
				end.youWin = Add<GUIText>("YouWin");
				end.levelLoading = Add<GUITexture>("LevelLoading", 5, 0.5f, 1);
				break;
			// Only levels 2 to 21 and 24 to 43 build a level; "22" or "44" fall to the error, and
			// after a load to such an index only kept objects remain.
			case var level when int.TryParse(level, out int n) && (n >= 2 && n <= 21 || n >= 24 && n <= 43):
				Level();
				break;
			default:
				throw new ArgumentException("no scene " + scene);
		}
	}

	static void Level ()
	{
		GameObject ball = Prefab("Ball");
		// Instantiate clones this Rigidbody member by member into each ball it spawns.
		ball.AddComponent<Rigidbody>().velocity = new Vector3(0, 0, 10);
		Add<BreakoutGame>("BreakoutGame", 2, 0, 5).ballPrefab = ball.transform;
		Paddle paddle = Add<Paddle>("Paddle");
		paddle.gameObject.AddComponent<AudioSource>();
		Add<PaddleOpposite>("PaddleOpposite", 0, 0, 30).gameObject.AddComponent<AudioSource>();
		Add<SideWall>("SideWallLeft", -15, 0, 15);
		Add<SideWall>("SideWallRight", 15, 0, 15);
		GameObject power = Add<PowerUp>("PowerUp", 0, 3, 14).gameObject;
		power.tag = "PowerPoints";
		power.AddComponent<MeshRenderer>().material = new Material();
		Add<FallingBlock>("FallingBlock", 5, 20, 0);
		Add<MoveMe>("MoveMe", 0, 1, 20).pongBounds = 4;
		Add<MoveMeUp>("MoveMeUp", 6, 1, 0);
		Add<RotateMe>("RotateMe", -6, 1, 20);
		Add<SmoothFollow>("Camera", 0, 6, -6).target = paddle.transform;
		MeshMerger bricks = Add<MeshMerger>("Bricks", 0, 1, 25);
		// Set by hand because Add fills only fields whose type is an engine Object, which an array
		// is not.
		bricks.meshFilters = new MeshFilter[0];
		for (int i = 0; i < 3; i++)
		{
			// A unit quad of two triangles a brick.
			MeshFilter brick = Add<MeshFilter>("Brick" + (i + 1), 3 * i - 3, 1, 25);
			// Parented so GetComponentsInChildren on Bricks finds these bricks.
			brick.transform.parent = bricks.transform;
			// Four vertices and six indices, which Show reports as 4 vertices and 2 triangles.
			brick.mesh = new Mesh {
				vertices = new[] { new Vector3(0, 0, 0), new Vector3(1, 0, 0), new Vector3(0, 1, 0), new Vector3(1, 1, 0) },
				normals = Enumerable.Repeat(new Vector3(0, 0, -1), 4).ToArray(),
				uv = new[] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(0, 1), new Vector2(1, 1) },
				triangles = new[] { 0, 2, 1, 2, 3, 1 }
			};
			brick.gameObject.AddComponent<MeshRenderer>().material = new Material();
		}
	}

	// A scene object with this part, its unset public engine objects filled with blank placeholders.
	static T Add<T> (string name, float x = 0, float y = 0, float z = 0) where T : Component
	{
		T part = new GameObject(name).AddComponent<T>();
		part.transform.position = new Vector3(x, y, z);
		// DeclaredOnly leaves out fields inherited from base classes.
		foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
		{
			Type type = f.FieldType;
			// Skips ints, strings and the like, and fields a field initializer already set.
			if (!typeof(Object).IsAssignableFrom(type) || f.GetValue(part) != null)
				continue;
			Object blank;
			if (type == typeof(GameObject))
				blank = Prefab(f.Name);
			else if (type.IsSubclassOf(typeof(Component)))
			{
				GameObject prefab = Prefab(f.Name);
				// GetComponent first because a Transform field would otherwise get a second
				// Transform next to the one every GameObject starts with.
				blank = prefab.GetComponent(type) ?? prefab.AddComponent(type);
			}
			else
				blank = (Object)Activator.CreateInstance(type);
			// The field's name lets Show and the GUI record tell placeholders apart, as in
			// "image:name".
			blank.name = f.Name;
			f.SetValue(part, blank);
		}
		return part;
	}

	// An object kept out of the scene, for Instantiate to copy.
	static GameObject Prefab (string name)
	{
		var prefab = new GameObject(name);
		// The constructor has just added it; removed, it gets no Awake or Update, and Show and
		// Find don't see it.
		Engine.scene.Remove(prefab);
		return prefab;
	}

	// Each object with its behaviours' simple public fields and its renderers, the game's static fields, the
	// saved settings and the GUI drawn in the last frame.
	static void Show ()
	{
		Console.WriteLine($"scene {_scene}, time {Time.time:0.###} s");
		foreach (GameObject g in Engine.scene)
		{
			Rigidbody body = g.GetComponent<Rigidbody>();
			Console.WriteLine($"{g.name} [{g.tag}]{(g.active ? "" : " inactive")} at {g.transform.position}{(body ? " velocity " + body.velocity : "")}");
			foreach (Component c in g.components)
			{
				if (c is MonoBehaviour b)
					Console.WriteLine($"  {c.GetType().Name}{(b.enabled ? "" : " disabled")}{Fields(c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly), c)}");
				if (c is Renderer r)
				{
					// The skinned renderer's own mesh, else a MeshFilter on the same object; with
					// neither, both counts are 0.
					Mesh mesh = (r as SkinnedMeshRenderer)?.sharedMesh ?? g.GetComponent<MeshFilter>()?.mesh;
					string bones = r is SkinnedMeshRenderer s ? $", {s.bones.Length} bones" : "";
					Console.WriteLine($"  {c.GetType().Name}{(r.enabled ? "" : " hidden")}: {mesh?.vertices.Length ?? 0} vertices, {mesh?.triangles.Length / 3 ?? 0} triangles{bones}");
				}
			}
		}
		// Public and private statics of every game type; a field such as BreakoutGame.SP is
		// skipped, its type not being simple.
		foreach (Type t in typeof(MainMenu).Assembly.GetTypes())
		{
			string statics = Fields(t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static), null);
			if (statics != "")
				Console.WriteLine("static " + t.Name + statics);
		}
		// Keys come out sorted, as Engine.prefs is a SortedDictionary.
		Console.WriteLine("prefs" + string.Concat(Engine.prefs.Select(p => $" {p.Key}={Value(p.Value)}")));
		Engine.drawn.ForEach(d => Console.WriteLine("gui " + d));
	}

	static string Fields (FieldInfo[] fields, object o) =>
		string.Concat(fields.Where(f => !f.IsLiteral && Simple(f.FieldType)).Select(f => $" {f.Name}={Value(f.GetValue(o))}"));

	/// <summary>
	/// Recursive for arrays, so int[] and string[][] pass but MeshFilter[] does not.
	/// </summary>
	static bool Simple (Type t) => t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsArray && Simple(t.GetElementType());

	/// <summary>
	/// Floats keep at most three decimals, 0.1234 as "0.123" and 2 as "2"; arrays print as "[1 2
	/// 3]".
	/// </summary>
	static string Value (object v) => v switch {
		null => "null",
		float f => f.ToString("0.###"),
		Array a => "[" + string.Join(" ", a.Cast<object>().Select(Value)) + "]",
		_ => v.ToString()
	};
}
