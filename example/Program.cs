// The start: does the host's part of the engine stand-in. It builds the scenes the scripts name,
// runs frames at 60 a second and feeds typed touches, tilt and keys. README.md lists the commands.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Host
{
	public static void Main(string[] args)
	{
		// With no argument the host starts in "logo"; any other name must be a key registered in
		// Start, or Load throws.
		Console.WriteLine(Start(args.Length > 0 ? args[0] : "logo"));
		// Engine.quitting is tested before each read, so a script that quits ends the loop at
		// once, without waiting for another input line.
		for (string line; !Engine.quitting && (line = Console.ReadLine()) != null;) Console.WriteLine(Run(line));
	}

	public static string Start(string scene)
	{
		// Invariant culture makes float.Parse in Run and the number formats in Status use a dot
		// whatever the machine's locale, so "tilt 0.5" parses everywhere.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// Engine.Load calls these builders after destroying the old roots, and
		// Application.LoadLevel can only reach scenes named here.
		Engine.Scenes["logo"] = Logo;
		Engine.Scenes["menu"] = Menu;
		Engine.Scenes["level1"] = Level1;
		Engine.Scenes["admob"] = Admob;
		// These names match the layers Rod (8) and Brick (9) give their boxes, so
		// LayerMask.NameToLayer("Pipe") gives 8.
		Engine.Layers[8] = "Pipe";
		Engine.Layers[9] = "Brick";
		Engine.Boot(scene);
		return Status();
	}

	/// <summary>Carries out one command and returns the status line.</summary>
	public static string Run(string line)
	{
		// RemoveEmptyEntries tolerates extra spaces. An empty line gives no words, so
		// FirstOrDefault is null and the usage text comes back.
		var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float F(int i) => float.Parse(w[i]);
		switch (w.FirstOrDefault())
		{
			case "wait":
				// "wait S" runs round(S · 60) frames: "wait 2.9" gives 174. It returns here, so it
				// skips the extra frame below. With timeScale 0 the frames still run, but
				// Engine.Now stays still.
				for (int n = (int)Math.Round(F(1) * 60); n > 0 && !Engine.quitting; n--) Engine.Frame(1 / 60f);
				return Status();
			// The touch lives for one frame in phase Began and is cleared after it, so GUI.Button
			// sees it exactly once.
			case "touch": Input.touches = new[] { new Touch { position = new Vector2(F(1), F(2)), phase = TouchPhase.Began } }; break;
			// An unknown name makes Find return null, and the frame then sends no OnMouseDown.
			case "click": Engine.Clicked = GameObject.Find(w[1]); break;
			case "tilt": Input.acceleration = new Vector3(F(1), 0, 0); break;
			case "key":
				var key = Enum.Parse<KeyCode>(w[1]);
				// The key command toggles: the first "key Escape" holds the key, and the second
				// releases it.
				if (!Input.keys.Remove(key)) Input.keys.Add(key);
				break;
			// The position is set between frames in world space, so the next frame's scripts see
			// the object there.
			case "place": GameObject.Find(w[1]).transform.position = new Vector3(F(2), F(3), 0); break;
			default: return "commands: wait S | touch X Y | click NAME | tilt X | key NAME | place NAME X Y";
		}
		// Every command except wait and the usage text runs exactly one frame. Touch and click are
		// then cleared, while tilt and held keys stay.
		Engine.Frame(1 / 60f);
		Input.touches = new Touch[0];
		Engine.Clicked = null;
		return Status();
	}

	public static string Status()
	{
		// Player exists only in level1; elsewhere this is null and the Player part of the status
		// is left out.
		var player = GameObject.Find("Player")?.transform.position;
		// Only roots are listed, grouped by name, so two rod copies show as "rud(Clone) x2";
		// children and prefabs are not listed.
		var objects = Engine.Roots.GroupBy(g => g.name).Select(g => g.Count() > 1 ? $"{g.Key} x{g.Count()}" : g.Key);
		var texts = Engine.Objects().SelectMany(g => g.components.OfType<GUIText>()).Select(t => $"{t.name}: {t.text}");
		return $"{Engine.Scene} time {Engine.Now:0.00} timeScale {Time.timeScale} score {PlayerPrefs.GetInt("score")} highscore {PlayerPrefs.GetInt("highscore")}"
			+ (player is Vector3 p ? $" Player ({p.x:0.00}, {p.y:0.00})" : "")
			+ $" | {string.Join(", ", objects)} | drawn: {string.Join(", ", Engine.Drawn)} | {string.Join(", ", texts)}";
	}

	/// <summary>
	/// The position is set after parenting, so it is in world space. GroundCheck at (-2, -1) under
	/// a Player at (0, -2) gets local (-2, 1).
	/// </summary>
	static GameObject Obj(string name, float x = 0, float y = 0, GameObject parent = null)
	{
		var g = new GameObject(name);
		if (parent is not null) g.transform.SetParent(parent.transform);
		g.transform.position = new Vector3(x, y, 0);
		return g;
	}

	/// <summary>Puts the object in the scene; the others are prefabs.</summary>
	static GameObject Put(GameObject g)
	{
		// Engine.Objects walks only from Roots. An object made by Obj alone is a prefab that gets
		// no Awake, Start or Update until Instantiate copies it into Roots.
		Engine.Roots.Add(g);
		return g;
	}

	/// <summary>
	/// The viewport point is scaled by 480 by 800 in HitTest, so the default (0.5, 0.5) puts the
	/// inset's origin at (240, 400), and PauseButton's (0.5, 0.95) at (240, 760).
	/// </summary>
	static GUITexture Gui(string name, float x = .5f, float y = .5f) => Put(Obj(name, x, y)).AddComponent<GUITexture>();
	/// <summary>
	/// The object takes the script's class name, which is how GameObject.Find("Generate") and the
	/// tests locate it.
	/// </summary>
	static T Script<T>() where T : MonoBehaviour, new() => Put(Obj(typeof(T).Name)).AddComponent<T>();

	static void Logo()
	{
		var logo = Gui("Logo");
		logo.gameObject.AddComponent<LogoSizeScript>().Logo = logo;
	}

	static void Menu()
	{
		var menu = Script<menuScript>();
		menu.Hatter = Gui("Hatter");
		menu.Cim = Gui("Cim");
		menu.NewgameButton = Gui("NewgameButton");
		menu.NewgameButtonHide = Gui("NewgameButtonHide");
		menu.ExitButton = Gui("ExitButton");
		menu.ExitButtonHide = Gui("ExitButtonHide");
		// PlayClipAtPoint prints the clip's name, so the name is all the clip needs.
		menu.Click = new AudioClip { name = "click" };
	}

	static void Level1()
	{
		// The rods, bricks and clouds handed to Generate are prefabs outside Roots; they act only
		// as copies.
		var generate = Script<Generate>();
		generate.platform0 = Rod("rud");
		generate.platform1 = Rod("rud2");
		generate.platform2 = Rod("rud3");
		generate.platform3 = Rod("rud4");
		generate.platform4 = Rod("rud5");
		generate.brick0 = Brick("brick0");
		generate.brick1 = Brick("brick1");
		generate.brick2 = Brick("brick2");
		generate.brick3 = Brick("brick3");
		generate.brick4 = Brick("brick4");
		// Clouds have a Rigidbody2D, which Frame moves by velocity, but no collider, so physics
		// queries never find them.
		generate.felho1 = Body("felho1", 0, 0, 0);
		generate.felho1.AddComponent<felho0mozgas>();
		generate.felho2 = Body("felho2", 0, 0, 0);
		generate.felho2.AddComponent<felho0mozgas>();
		generate.scoretext = Gui("ScoreStrip");

		var player = Put(Body("Player", 0, -2, 0));
		player.AddComponent<Animator>();
		Obj("GroundCheck", -2, -1, player);
		Obj("CeilingCheck", -2, 1, player);
		// The mask set below is 1 << 8 | 1 << 9 = 768, covering both the "Pipe" and the "Brick"
		// layers.
		var character = player.AddComponent<PlatformerCharacter2D>();
		// A private serialized field: set as Unity's scene loading would set it.
		typeof(PlatformerCharacter2D).GetField("whatIsGround", BindingFlags.Instance | BindingFlags.NonPublic)
			.SetValue(character, (LayerMask)(1 << 8 | 1 << 9));
		player.AddComponent<Platformer2DUserControl>().pausejoy = Gui("PauseButton", .5f, .95f);

		var ledge = Put(Box("StartLedge", 8, -2, -1.2f, 3));
		ledge.AddComponent<CountdownDestroy>();
		Script<AdmobVNTIS_Interstitial>().name = "AdmobVNTISInterstitialObject";
		var effects = Script<SpecialEffectsHelper>();
		effects.smokeEffect = Obj("smoke").AddComponent<ParticleSystem>();
		effects.smokeEffect.startLifetime = 4;
		effects.fireEffect = Obj("fire").AddComponent<ParticleSystem>();
		effects.fireEffect.startLifetime = 1;
		Script<SoundEffectsHelper>();
	}

	/// <summary>
	/// Engine.Frame adds the Rigidbody2D's velocity, scaled by the frame time and timeScale, to the
	/// position each frame.
	/// </summary>
	static GameObject Body(string name, int layer, float x, float y)
	{
		var g = Obj(name, x, y);
		g.layer = layer;
		g.AddComponent<Rigidbody2D>();
		return g;
	}

	/// <summary>
	/// The height is always 0.4 and the box is centred on the transform, so a box at y spans y -
	/// 0.2 to y + 0.2.
	/// </summary>
	static GameObject Box(string name, int layer, float x, float y, float width)
	{
		var g = Body(name, layer, x, y);
		g.AddComponent<BoxCollider2D>().size = new Vector2(width, .4f);
		return g;
	}

	/// <summary>A rod on the "Pipe" layer, 3 wide, starting below the screen.</summary>
	static GameObject Rod(string name)
	{
		var g = Box(name, 8, 0, -10, 3);
		g.AddComponent<mozgas>();
		return g;
	}

	/// <summary>A brick sitting on a rod's height, with its two linecasts reaching down past its bottom.</summary>
	static GameObject Brick(string name)
	{
		// At -9.6 the brick's bottom (-9.8) meets the top of a rod at -10. Its linecast ends sit
		// 0.2 and 0.5 below its centre, at x ±0.4, and as children they move with every copy.
		var g = Box(name, 9, 0, -9.6f, 1);
		g.AddComponent<mozgas>();
		var b = g.AddComponent<brickDestroy>();
		b.leftStart = Obj("leftStart", -.4f, -9.8f, g).transform;
		b.leftEnd = Obj("leftEnd", -.4f, -10.1f, g).transform;
		b.rightStart = Obj("rightStart", .4f, -9.8f, g).transform;
		b.rightEnd = Obj("rightEnd", .4f, -10.1f, g).transform;
		return g;
	}

	static void Admob()
	{
		// Each demo script sits on its own root named after its type, so "click clickToShowBanner"
		// reaches it.
		Script<AdmobVNTIS>().name = "AdmobVNTISObject";
		Script<AdmobVNTIS_Interstitial>().name = "AdmobVNTISInterstitialObject";
		Script<clickToShowBanner>().gameObject.AddComponent<GUIText>();
		Script<clickToHideBanner>();
		Script<clickToShowMargin>();
		Script<clickToShowMarginAndThenAlign>();
		Script<clickToShowRules>();
		Script<clicktoloadinterstitial>();
	}
}
