using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in keeps its scene in static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the host's own scene on a fresh PlayerPrefs file, signed out of Swarm, with the
// store unpaid, on Android, and reads what the stand-ins print.
public abstract class GameTest : IDisposable {
	protected StringWriter output = new StringWriter();
	string prefsFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");

	protected GameTest() {
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefsFile);
		Console.SetOut(output);
		UnityEngine.Random.seed = 3;
		Swarm.logOut();
		SwarmStore.answerPaid = false;
		Application.platform = RuntimePlatform.Android;
	}

	public void Dispose() {
		File.Delete(prefsFile);
		Assert.DoesNotContain("exception", output.ToString());
	}

	// Progress that an earlier run saved; the help pages were seen unless said otherwise.
	protected void save(string key, int value) {
		PlayerPrefs.SetInt(key, value);
		PlayerPrefs.Save();
	}

	protected void start(bool helpSeen = true) {
		if (helpSeen) save("firstRun", 0);
		Host.Build();
		Host.Frame();
	}

	protected MainLogic game { get { return GameObject.Find("GameManager").GetComponent<MainLogic>(); } }
	protected int livesUsed { get { return game.GuiMgr.folls - (game.additionalLife ? 0 : 1); } }
	protected string saved { get { return File.ReadAllText(prefsFile); } }

	protected bool inView(string name) {
		return Host.Show().Split('\n')[0].Substring("in view: ".Length).Split(", ").Contains(name);
	}

	protected void play(string modeButton) {
		Assert.True(Host.Tap("BTN_play"));
		Assert.True(Host.Tap(modeButton));
	}

	protected void waitUntil(Func<bool> done, int frames) {
		for (int i = 0; i < frames && !done(); i++) Host.Frame();
		Assert.True(done());
	}

	// Until the game-over menu has slid in.
	protected void waitForGameOver() {
		waitUntil(() => game.menuMode, 6000);
		Host.Frames(20);
		Assert.True(inView("menu_gameover"));
	}

	protected FruitClass[] sliceable(Func<FruitClass, bool> which) {
		return UnityEngine.Object.FindObjectsOfType(typeof(FruitClass)).Cast<FruitClass>()
			.Where(f => f.part == 1 && f.inUse && f.canBeSliced && f.transform.position.y > -240 && which(f)).ToArray();
	}

	// Frames until a fruit of that kind can be sliced.
	protected FruitClass waitFor(Func<FruitClass, bool> which, int frames = 3000) {
		waitUntil(() => sliceable(which).Length > 0, frames);
		return sliceable(which)[0];
	}

	// One finger-down through each fruit where it is, then lifted (the screen is 480 pixels high).
	protected void slice(params FruitClass[] fruits) {
		foreach (FruitClass f in fruits) Host.Finger(f.transform.position.x + Screen.width / 2, f.transform.position.y + Screen.height / 2);
		Host.Lift();
	}
}
