// The console host: does the engine's part for the game's scripts and no more. It builds the scene
// in code, runs its frames of 1/60 s and turns the player's typed commands into taps, swipes, tilts
// and the Android activity's messages.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Host {

	// ---------- SCENE ---------- //
	// Each menu with its children: BTN_ names are buttons, text_ names are texts.
	static readonly string[][] menus = {
		new[] { "menu_main", "BTN_play", "BTN_shop", "BTN_credits", "BTN_more", "BTN_fs", "BTN_bp" },
		new[] { "menu_modes", "BTN_classic", "BTN_rage", "BTN_zen" },
		new[] { "menu_credits", "BTN_credits_back" },
		new[] { "menu_gameover", "BTN_again", "BTN_main_menu", "text_score", "text_money_total" },
		new[] { "menu_pause", "BTN_resume" },
		new[] { "menu_shop", "BTN_shop_back", "BTN_arrow_left", "BTN_arrow_right" },
		new[] { "dark_bkg" },
		new[] { "allert_buy_coins", "BTN_allert_cancel", "BTN_buyMoreCoins" },
		new[] { "allert_submit_score", "BTN_allert_score_no", "BTN_allert_score_ok" },
		new[] { "menuHelp1", "BTN_next_h_1" },
		new[] { "menuHelp2", "BTN_next_h_2" },
		new[] { "menuHelp3", "BTN_next_h_3" },
	};
	/// <summary>
	/// Display names indexed by FruitClass.type, so they line up with the 14 types that Build's
	/// pool loop makes: 0-8 are the plain fruits and 9-13 are the specials.
	/// </summary>
	static readonly string[] typeNames = { "fruit 0", "fruit 1", "fruit 2", "fruit 3", "fruit 4", "fruit 5", "fruit 6", "fruit 7", "fruit 8", "hamster", "golden fruit", "pineapple", "money bag", "surprise" };
	/// <summary>
	/// Behaviours whose Start has been called. Frame adds to it, and Build clears it so that a
	/// rebuilt scene starts over.
	/// </summary>
	static HashSet<Component> started = new HashSet<Component>();
	/// <summary>
	/// Reflected method lookups keyed by the full type name plus the method name. A null result is
	/// stored as well, so a behaviour without that method is looked up only once.
	/// </summary>
	static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

	/// <summary>
	/// The new GameObject joins GameObject.scene in its constructor, so creation order is the frame
	/// order. The parent is set before localPosition, which makes x and y relative to the parent.
	/// Components come as runtime Types, so each one is created by reflection and wired up the same
	/// way AddComponent&lt;T&gt; does it. Each such type needs a public parameterless constructor.
	/// </summary>
	static GameObject add(string name, GameObject parent, float x, float y, params Type[] components) {
		GameObject g = new GameObject(name);
		if (parent != null) g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3(x, y, 0);
		foreach (Type t in components) {
			Component c = (Component)Activator.CreateInstance(t);
			c.gameObject = g;
			g.components.Add(c);
		}
		return g;
	}

	/// <summary>
	/// A button is any object with a ButtonsClass component. Tap and Show recognise buttons by that
	/// component.
	/// </summary>
	static GameObject button(string name, GameObject parent, float x, float y) {
		return add(name, parent, x, y, typeof(ButtonsClass));
	}

	// A fresh scene, not yet started: the game manager first, so its Start runs before the others'.
	public static void Build() {
		// Resets every piece of static state a run depends on. Clearing the scene also drops the
		// tween updater object, so HOTween.To makes a new one and forgets older tweens the next
		// time it is called.
		GameObject.scene.Clear();
		started.Clear();
		Input.mouseButton = false;
		Input.acceleration = new Vector3(0, 0, 0);
		Application.quitRequested = false;

		// All five components sit on one object, so
		// GameObject.Find("GameManager").GetComponent<T>() reaches each of them. Being first in
		// scene order also puts MainLogic's Update ahead of the others in every frame.
		add("GameManager", null, 0, 0, typeof(MainLogic), typeof(GuiManager), typeof(StoreManager), typeof(AudioSource), typeof(FPS_MAX));
		foreach (string[] m in menus) {
			// Every menu except menu_main starts at y 600. onScreen only accepts |y| <= 240, so
			// these menus count as out of view until a tween or script moves them to 0.
			GameObject menu = add(m[0], null, 0, m[0] == "menu_main" ? 0 : 600);
			for (int i = 1; i < m.Length; i++) {
				// Buttons go in a row 120 apart from x -300, so the third child lands at -300 +
				// 240 = -60. Texts stack at 60*i - 150, so text_score (i = 3) is at 30 and
				// text_money_total (i = 4) is at 90.
				if (m[i].StartsWith("BTN_")) button(m[i], menu, -300 + 120 * (i - 1), -100);
				else add(m[i], menu, 0, 60 * i - 150, typeof(TextMesh));
			}
		}
		GameObject.Find("dark_bkg").transform.position = new Vector3(0, 600, -180);

		GameObject shop = GameObject.Find("menu_shop");
		add("shop_coins", shop, 0, 200, typeof(TextMesh), typeof(xManager));
		add("blade_blue", shop, 0, 120);
		// four pages 600 apart: blades 1-4, blades 5-8, backgrounds, purchases
		GameObject holder = add("Shop_holder", shop, 0, 0);
		// Blade buttons 1-8 come first, then background buttons 1-4. Worked: i = 6 gives 600*1 -
		// 180 + 120*1 = 540, and i = 9 (BTN_shop_bkg_1) gives 1200 - 180 = 1020. With an 800x480
		// screen only |x| <= 400 is in view, so one page shows at a time.
		for (int i = 1; i <= 12; i++) {
			GameObject item = button(i <= 8 ? "BTN_shop_blades_" + i : "BTN_shop_bkg_" + (i - 8), holder, 600 * ((i - 1) / 4) - 180 + 120 * ((i - 1) % 4), -40);
			// Blade 1 and background 1 get no price text or padlock. MainLogic.loadGame counts
			// both as owned from the start.
			if (i != 1 && i != 9) {
				add("text", item, 0, -40);
				add("padlock", item, 0, 0);
			}
		}
		// The purchase buttons sit near x 1800, the fourth page's offset, so they only come into
		// view once the holder has moved three pages left.
		button("BTN_buy_500", holder, 1680, 60);
		button("BTN_buy_addlife", holder, 1929, 60);
		button("BTN_buy_noads", holder, 1929, -60);
		button("BTN_buy_restore", holder, 1680, -60);
		// At x 7700 these markers are far past every page and stay out of view unless a script
		// moves them.
		add("owned_life", holder, 7700, 60, typeof(xManager));
		add("owned_ads", holder, 7700, -60, typeof(xManager));

		// The Game Center pair and the Android pair share the same spots. MainLogic.Start
		// activates only the pair for Application.platform, which is Android in these UnityEngine
		// classes.
		button("BTN_score", null, -340, -200);
		button("BTN_ach", null, -260, -200);
		button("BTN_score_droid", null, -340, -200);
		button("BTN_swarm_droid", null, -260, -200);
		// The badges are children of the share buttons, so hiding a button hides its badge too.
		// MainLogic.showTWbuttons then sets each badge separately.
		add("twitter100", button("BTN_twt", null, 340, -200), 20, 20);
		add("fb100", button("BTN_fb", null, 260, -200), 20, 20);
		GameObject banner = button("banner_ipad", null, 0, -215);

		GameObject hudLeft = add("HUD_left", null, 0, 0);
		add("hud_coin", hudLeft, -300, 200);
		add("hud_kiwi", hudLeft, -300, 160);
		add("gui_coins", hudLeft, -260, 200, typeof(TextMesh));
		add("gui_score", hudLeft, -260, 160, typeof(TextMesh));
		GameObject hudRight = add("HUD_right", null, 0, 0);
		button("BTN_pause", hudRight, 300, 200);
		for (int i = 1; i <= 5; i++) add("x" + i, hudRight, 120 + 30 * i, 200, typeof(xManager));

		// The combo popups wait off screen at y 600, like the menus.
		foreach (string combo in new[] { "comboGoldenFruit", "comboMoneyBag", "comboCombo", "comboRedX", "comboRedXhamster", "comboPineapple", "comboSurprise" }) {
			add(combo, null, 0, 600, typeof(combosClass));
		}
		// Find works here because comboCombo was just made and is active.
		add("combosText", GameObject.Find("comboCombo"), 0, 0, typeof(TextMesh));

		add("bkg", null, 0, 0);
		add("bkg_up_inside", add("bkg_up", null, 0, 0), 0, 0);
		foreach (string name in new[] { "trail_1", "trail_2", "trail_3", "trail_4", "trail_fire", "trail_rainbow", "blade_bubbles", "blade_stars", "blade_fire" }) {
			add(name, null, 0, 0);
		}
		add("sound_menu", null, 0, 0, typeof(AudioSource));
		add("sound_game", null, 0, 0, typeof(AudioSource));
		// rotSpeed is set after creation, so the rotation_s component's Start sees 0.5.
		add("decoration", null, 0, 0, typeof(rotation_s)).GetComponent<rotation_s>().rotSpeed = 0.5f;

		// pools: whole fruits of each type sharing that type's halves, coins, splashes
		for (int type = 0; type < 14; type++) {
			// Each type gets eight halves, dealt alternately into two lists. Every whole fruit of
			// that type shares both lists, and MainLogic.sliceFruit takes one free half from each.
			List<FruitClass>[] halves = { new List<FruitClass>(), new List<FruitClass>() };
			for (int i = 0; i < 8; i++) {
				FruitClass half = add("fruit_half", null, 0, -300, typeof(FruitClass)).GetComponent<FruitClass>();
				half.type = type;
				half.part = 2;
				halves[i % 2].Add(half);
			}
			// Four whole fruits for each plain type (0-8) and two for each special, which is 46
			// whole fruits plus 112 halves. A wave can only launch a type while one of its fruits
			// is free.
			for (int i = 0; i < (type < 9 ? 4 : 2); i++) {
				FruitClass fruit = add("fruit", null, 0, -300, typeof(FruitClass)).GetComponent<FruitClass>();
				fruit.type = type;
				fruit.part = 1;
				// Only the golden fruit (type 10) has its glow turned on.
				fruit.glowEnabled = type == 10;
				fruit.part1 = halves[0];
				fruit.part2 = halves[1];
			}
		}
		// Forty coins are shared by every coin burst, so MainLogic.addCoins can launch no more
		// than are free.
		for (int i = 0; i < 40; i++) add("coin", null, 0, -300, typeof(CoinClass));
		for (int i = 0; i < 8; i++) {
			// The eight splashes alternate between type 1 and type 2. The odd ones (type 2) get an
			// extra inner mesh child.
			GameObject splash = add("splash", null, 0, -600, typeof(SplashFon), typeof(MeshFilter));
			splash.GetComponent<SplashFon>().type = 1 + i % 2;
			if (i % 2 == 1) add("bkgSplash02_in", splash, 0, 0, typeof(MeshFilter));
		}

		// link runs once every object exists, because it matches fields to objects by name.
		link();
		// The banner object's name, banner_ipad, matches no field name, so it is handed to
		// GuiManager directly.
		GameObject.Find("GameManager").GetComponent<GuiManager>().banner = banner;
	}

	// The inspector links: each unset public field of an object, a text, a sound or a material is the
	// scene's object of the field's name (or its text), a blank clip or a blank material.
	static void link() {
		// Read once so that every MainLogic field is filled with the game manager's instance.
		MainLogic gameMgr = GameObject.Find("GameManager").GetComponent<MainLogic>();
		// Goes through every component of every object, including GameManager's own.
		foreach (Component c in GameObject.scene.SelectMany(g => g.components).ToArray()) {
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
				// Fields already set are kept. Fields of value type such as bool or int never read
				// as null, so only reference fields reach the checks below.
				if (f.GetValue(c) != null) continue;
				// Find only returns active objects whose name matches exactly. At link time
				// everything is still active. A GameObject field with no match stays null.
				GameObject named = GameObject.Find(f.Name);
				if (f.FieldType == typeof(GameObject)) f.SetValue(c, named);
				// A TextMesh field takes the component on the same-named object and is left null
				// when there is no such object.
				if (f.FieldType == typeof(TextMesh) && named) f.SetValue(c, named.GetComponent<TextMesh>());
				// Each clip and material field gets its own blank object named after the field.
				if (f.FieldType == typeof(AudioClip)) f.SetValue(c, new AudioClip { name = f.Name });
				if (f.FieldType == typeof(Material)) f.SetValue(c, new Material { name = f.Name });
				if (f.FieldType == typeof(MainLogic)) f.SetValue(c, gameMgr);
			}
		}
	}

	// ---------- FRAMES ---------- //
	static void call(Component c, string method) {
		// Keyed by the full type name, so two behaviour types with the same method name get
		// separate entries.
		string key = c.GetType().FullName + "." + method;
		MethodInfo m;
		if (!methods.TryGetValue(key, out m)) {
			// Only parameterless instance methods match, public or private, the way the engine
			// finds its messages.
			m = methods[key] = c.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null);
		}
		try {
			// A behaviour without the method is skipped without error. Only
			// TargetInvocationException is caught, and it wraps whatever the called method threw.
			if (m != null) m.Invoke(c, null);
		} catch (TargetInvocationException e) {
			// as the engine does, the error is printed and the frame goes on
			Console.WriteLine("exception in " + c.name + " " + key + ": " + e.InnerException);
		}
	}

	// Start once on each behaviour of an active object that has not started, then Update on each.
	public static void Frame() {
		// The array is taken once, so objects made during this frame (such as a new tween updater)
		// join the next frame. A behaviour started in the first loop also gets its Update in the
		// second loop of the same frame.
		MonoBehaviour[] behaviours = GameObject.scene.SelectMany(g => g.components).OfType<MonoBehaviour>().ToArray();
		foreach (MonoBehaviour b in behaviours) {
			// started.Add returns false for a behaviour already in the set, so Start runs at most
			// once. A behaviour on an inactive object waits until the object becomes active.
			if (b.enabled && b.gameObject.activeInHierarchy && started.Add(b)) call(b, "Start");
		}
		foreach (MonoBehaviour b in behaviours) {
			// Contains keeps any behaviour from updating before its Start has run.
			if (b.enabled && b.gameObject.activeInHierarchy && started.Contains(b)) call(b, "Update");
		}
	}

	public static void Frames(int count) {
		// Stops early once Application.Quit has been called.
		for (int i = 0; i < count && !Application.quitRequested; i++) Frame();
	}

	// ---------- INPUT ---------- //
	static Vector3 toScreen(Vector3 world) {
		// The world is 480 units high and centred on 0. On an 800x480 screen that is one unit per
		// pixel offset by (400, 240), so world (100, -50) maps to pixel (500, 190). This is the
		// inverse of MainLogic.checkSlices' mapping.
		return new Vector3(world.x * Screen.height / 480 + Screen.width / 2, world.y * Screen.height / 480 + Screen.height / 2, 0);
	}

	static bool onScreen(GameObject g) {
		Vector3 p = g.transform.position;
		// The view reaches 240 units up and down and 240*width/height sideways, which is 400 at
		// 800x480. Only the object's own position is tested, not its size.
		return Math.Abs(p.x) <= 240f * Screen.width / Screen.height && Math.Abs(p.y) <= 240;
	}

	public static bool Tap(string name) {
		GameObject g = GameObject.Find(name);
		ButtonsClass b = g ? g.GetComponent<ButtonsClass>() : null;
		// A button must be active, carry ButtonsClass and have its origin in view. Otherwise
		// nothing is called.
		if (!b || !onScreen(g)) {
			Console.WriteLine("error: no button " + name + " on the screen");
			return false;
		}
		// Press, one frame, release, then 30 frames, half a second at 1/60 s. That is long enough
		// for the 0.25 s menu tweens to finish before the next command.
		call(b, "OnMouseDown");
		Frame();
		call(b, "OnMouseUp");
		Frames(30);
		return true;
	}

	// The finger down at a screen pixel for one frame.
	public static void Finger(float x, float y) {
		// Screen pixels, the same space that MainLogic.checkSlices converts from.
		Input.mousePosition = new Vector3(x, y, 0);
		Input.mouseButton = true;
		Frame();
	}

	public static void Lift() {
		// The release frame is where checkSlices pays out a combo of three or more.
		Input.mouseButton = false;
		Frame();
	}

	public static void Swipe(float x1, float y1, float x2, float y2) {
		// Eleven evenly spaced samples (i = 0 to 10), one frame each, then a lift. Worked: 0 240
		// 800 240 moves 80 pixels a frame along the middle row.
		for (int i = 0; i <= 10; i++) Finger(x1 + (x2 - x1) * i / 10, y1 + (y2 - y1) * i / 10);
		Lift();
	}

	// A message from the Android activity; the store's purchase answers never come here.
	public static bool Android(string method, string message) {
		// These answers are refused, so a purchase can never be completed from the console.
		if (method.StartsWith("purchased") || method == "restorePurchasesCallback") {
			Console.WriteLine("error: the store does not answer paid here");
			return false;
		}
		// SendMessage calls the method on every GameManager component that has one, passing the
		// message when the method takes a parameter.
		GameObject.Find("GameManager").SendMessage(method, message);
		Frames(30);
		return true;
	}

	// ---------- SHOW ---------- //
	public static string Show() {
		MainLogic m = GameObject.Find("GameManager").GetComponent<MainLogic>();
		GuiManager gui = m.GuiMgr;
		// A lazy query, so it is evaluated again for each list below. Nothing changes between
		// those evaluations.
		IEnumerable<GameObject> visible = GameObject.scene.Where(g => g.activeInHierarchy && onScreen(g));
		// menuMode takes precedence, so a menu reads as "none" even while rage_mode or zen_mode is
		// still set from the last game.
		string mode = m.menuMode ? "none" : m.rage_mode ? "rage" : m.zen_mode ? "zen" : "classic";
		// Only menu roots, HUD_left and the banner are listed among the objects. The "lives used"
		// figure takes one off GuiManager's folls unless additionalLife is set, and owned blades
		// and backgrounds are listed by their 1-based numbers.
		string text = "in view: " + string.Join(", ", visible.Where(g => menus.Any(n => n[0] == g.name) || g.name == "HUD_left" || g.name == "banner_ipad").Select(g => g.name)) + "\n"
			+ "buttons: " + string.Join(", ", visible.Where(g => g.GetComponent<ButtonsClass>()).Select(g => g.name)) + "\n"
			+ "score " + m.scoreFruits + ", coins " + m.scoreCoins + ", wallet " + m.scoreCoinsTotal + ", lives used " + (gui.folls - (m.additionalLife ? 0 : 1))
			+ ", paused " + (m.gamePaused ? "yes" : "no") + ", game " + mode + "\n"
			+ "blade " + m.activeBlade + ", background " + m.activeBkg
			+ ", blades owned " + string.Join(" ", Enumerable.Range(1, 8).Where(i => m.openedBlades[i - 1]))
			+ ", backgrounds owned " + string.Join(" ", Enumerable.Range(1, 4).Where(i => m.openedBkgs[i - 1]))
			+ ", extra life " + (m.additionalLife ? "yes" : "no") + ", ads " + (m.adEnabled ? "yes" : "no") + "\n";
		// Only whole fruits (part 1) that are in flight and in view. Coordinates are truncated
		// screen pixels, ready to use as swipe endpoints.
		foreach (FruitClass f in visible.Select(g => g.GetComponent<FruitClass>()).Where(f => f && f.part == 1 && f.inUse)) {
			Vector3 p = toScreen(f.transform.position);
			text += typeNames[f.type] + " at " + (int)p.x + " " + (int)p.y + "\n";
		}
		return text;
	}

	// ---------- COMMANDS ---------- //
	public static void Run(string line) {
		// Empty entries are dropped, so repeated spaces do not create blank words.
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// Numbers are parsed with the invariant culture, so the decimal point is always '.'. A
		// word that does not parse becomes NaN, which rejects swipe and tilt.
		float[] n = w.Skip(1).Select(s => float.TryParse(s, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float v) ? v : float.NaN).ToArray();
		if (w.Length == 0) return;
		// wait truncates its count, so "wait 2.7" runs 2 frames. android joins the words after the
		// method with single spaces. A tilt holds until the next tilt or Build. Any unknown word,
		// including "help", prints the usage line.
		if (w[0] == "tap" && w.Length == 2) Tap(w[1]);
		else if (w[0] == "swipe" && n.Length == 4 && !n.Any(float.IsNaN)) Swipe(n[0], n[1], n[2], n[3]);
		else if (w[0] == "wait" && n.Length == 1 && n[0] >= 0) Frames((int)n[0]);
		else if (w[0] == "android" && w.Length >= 2) Android(w[1], string.Join(" ", w.Skip(2)));
		else if (w[0] == "tilt" && n.Length == 3 && !n.Any(float.IsNaN)) { Input.acceleration = new Vector3(n[0], n[1], n[2]); Frame(); }
		else if (w[0] == "show") Console.Write(Show());
		else Console.WriteLine("commands: tap NAME | swipe X1 Y1 X2 Y2 | wait N | android METHOD [MESSAGE] | tilt X Y Z | show");
	}

	/// <summary>
	/// One Frame runs every Start plus the first Update, where MainLogic does its first-frame
	/// setup. After that, lines are read until end of input or until Application.Quit.
	/// </summary>
	public static void Main() {
		Build();
		Frame();
		Run("help");
		Console.Write(Show());
		string line;
		while (!Application.quitRequested && (line = Console.ReadLine()) != null) Run(line);
	}
}
