using System.Linq;
using UnityEngine;
using Xunit;

// One test a job, played through the host as a player would.
public class JobTests : GameTest {

	[Fact]
	public void StartShowsTheMainMenuAndTheSavedProgress() {
		// Written before start so the scene reads them as it is built: 1500 coins, blade 3 owned
		// and equipped.
		save("coins", 1500);
		save("blade3", 1);
		save("activeBlade", 3);
		start();
		Assert.True(inView("menu_main"));
		Assert.Null(GameObject.Find("HUD_left"));
		Assert.True(Host.Tap("BTN_shop"));
		Assert.Equal("1500 COINS", GameObject.Find("shop_coins").GetComponent<TextMesh>().text);
		// An owned blade loses its padlock and an unowned one keeps it.
		Assert.Null(GameObject.Find("BTN_shop_blades_3/padlock"));
		Assert.NotNull(GameObject.Find("BTN_shop_blades_2/padlock"));
		// The equipped blade number 3 picks trail_3 as the trail object itself, not a copy.
		Assert.Same(game.trail_3, game.cubeTrail);
	}

	[Fact]
	public void MenusLeadToTheModesAndTheCredits() {
		start();
		Assert.True(Host.Tap("BTN_credits"));
		Assert.True(inView("menu_credits"));
		Assert.True(Host.Tap("BTN_credits_back"));
		Assert.True(inView("menu_main"));
		// Play swaps the main menu for the mode menu rather than stacking on it.
		Assert.True(Host.Tap("BTN_play"));
		Assert.True(inView("menu_modes"));
		Assert.False(inView("menu_main"));
	}

	[Fact]
	public void ClassicScoresSlicesCostsLivesAndEndsAtTheLastLife() {
		// These 100 coins are the base that the coins won in this round add to at game over.
		save("coins", 100);
		start();
		play("BTN_classic");
		// Types below 9 are the plain fruits; 9 to 13 are the specials checked in the specials
		// test.
		FruitClass fruit = waitFor(f => f.type < 9);
		slice(fruit);
		Assert.Equal(1, game.scoreFruits);
		// A sliced fruit puts exactly two halves in use, counted over both part lists.
		Assert.Equal(2, fruit.part1.Concat(fruit.part2).Count(h => h.inUse));
		// The splash is placed at the x where the fruit was last seen.
		Assert.Contains(Object.FindObjectsOfType(typeof(SplashFon)).Cast<SplashFon>(), s => s.transform.position.x == fruit.lastX);

		// A plain fruit left to fall uses a life, which lights the red X.
		waitUntil(() => livesUsed >= 1, 600);
		Assert.True(GameObject.Find("comboRedX").renderer.enabled);

		// slice on (no hamster) until coins are won, then let the fruits fall
		for (int i = 0; i < 20000 && game.scoreCoins == 0 && !game.menuMode; i++) {
			// Type 9 is left alone because slicing it uses a life, as the specials test shows.
			FruitClass[] all = sliceable(f => f.type != 9);
			if (all.Length > 0) slice(all); else Host.Frame();
		}
		Assert.True(game.scoreCoins > 0);
		// With, say, 4 coins won, the total becomes 104 and the prefs file holds coins=104.
		int won = game.scoreCoins;
		waitForGameOver();
		Assert.Equal(100 + won, game.scoreCoinsTotal);
		Assert.Contains("coins=" + (100 + won), saved);
	}

	[Fact]
	public void RageLaunchesCrazyWavesAndCostsLives() {
		start();
		play("BTN_rage");
		waitFor(f => true);
		// Rage sets launch mode 2 by the time its first fruit can be sliced.
		Assert.Equal(2, game.launchMode);
		waitUntil(() => livesUsed >= 1, 600);
	}

	[Fact]
	public void ZenCostsNoLifeAndEndsAfterSixtySeconds() {
		start();
		play("BTN_zen");
		// 59 seconds at 60 frames each: no life is used and the round is still running.
		Host.Frames(59 * 60);
		Assert.Equal(0, livesUsed);
		Assert.False(game.menuMode);
		// Two more seconds cross the sixty-second mark and bring up the game-over menu.
		Host.Frames(2 * 60);
		Assert.True(inView("menu_gameover"));
	}

	[Fact]
	public void SpecialsDoWhatTheySay() {
		start();
		play("BTN_classic");
		// Indexed by fruit type, so 14 slots hold types 9 to 13; only slots 9 on are checked.
		bool[] seen = new bool[14];
		bool combo = false;
		for (int i = 0; i < 60000 && !(combo && seen.Skip(9).All(s => s)); i++) {
			// A round that ended is restarted with Again so the hunt for specials goes on.
			if (game.menuMode) {
				waitForGameOver();
				Assert.True(Host.Tap("BTN_again"));
			}
			FruitClass[] fruits = sliceable(f => f.type < 9);
			FruitClass special = sliceable(f => f.type >= 9 && !seen[f.type]).FirstOrDefault();
			int lives = livesUsed, coins = game.scoreCoins;
			// No special is sliced while launch mode 4 from type 11 runs; type 13 only once a life
			// is used, since it gives one back; type 9 only while fewer than two lives are used.
			if (special && game.launchMode != 4 && (special.type != 13 || lives > 0) && (special.type != 9 || lives < 2)) {
				seen[special.type] = true;
				slice(special);
				// Type 9 uses a life, 10 adds 10 coins, 12 adds 25 and 13 gives a life back.
				if (special.type == 9) Assert.Equal(lives + 1, livesUsed);
				if (special.type == 10) Assert.Equal(coins + 10, game.scoreCoins);
				if (special.type == 12) Assert.Equal(coins + 25, game.scoreCoins);
				if (special.type == 13) Assert.Equal(lives - 1, livesUsed);
				if (special.type == 11) {
					// Type 11 switches the launcher to mode 4, during which four seconds of play
					// use no life.
					Assert.Equal(4, game.launchMode);
					Host.Frames(240);
					Assert.Equal(lives, livesUsed);
				}
			} else if (fruits.Length >= 3 && !combo) {
				combo = true;
				// Three plain fruits in one stroke add 3 coins and show the combo text.
				slice(fruits.Take(3).ToArray());
				Assert.Equal(coins + 3, game.scoreCoins);
				Assert.Equal("3 FRUITS \n COMBO", game.GuiMgr.combosText.text);
			} else {
				Host.Frame();
			}
		}
		Assert.True(combo && seen.Skip(9).All(s => s));
	}

	[Fact]
	public void PauseAndResumeStopAndRestartTheFlight() {
		start();
		play("BTN_classic");
		FruitClass fruit = waitFor(f => true);
		Assert.True(Host.Tap("BTN_pause"));
		Assert.True(inView("menu_pause"));
		// While paused the fruit keeps its position over 30 frames and moves again after resume.
		Vector3 at = fruit.transform.position;
		Host.Frames(30);
		Assert.Equal(at, fruit.transform.position);
		Assert.True(Host.Tap("BTN_resume"));
		Assert.False(inView("menu_pause"));
		Assert.NotEqual(at, fruit.transform.position);
	}

	[Fact]
	public void HelpPagesHoldTheFirstGameOnly() {
		// firstRun is not saved, so the first round opens on the help pages.
		start(helpSeen: false);
		play("BTN_classic");
		Assert.True(inView("menuHelp1"));
		Host.Frames(300);
		// No fruit is launched while the help pages are up.
		Assert.Empty(sliceable(f => true));
		Assert.True(Host.Tap("BTN_next_h_1"));
		Assert.True(Host.Tap("BTN_next_h_2"));
		Assert.True(Host.Tap("BTN_next_h_3"));
		Assert.False(game.gamePaused);
		// The first round is played out so the game can record that help was seen.
		waitUntil(() => game.menuMode, 6000);

		// firstRun is still not saved by the test, so only what the game stored hides the help
		// now.
		start(helpSeen: false);
		play("BTN_classic");
		Assert.False(inView("menuHelp1"));
		Assert.False(game.gamePaused);
	}

	[Fact]
	public void GameOverLeadsAgainOrToTheMenuAndRewardsEachShareOnce() {
		start();
		play("BTN_classic");
		waitForGameOver();
		Assert.True(Host.Tap("BTN_again"));
		Assert.True(inView("HUD_left"));
		Assert.False(game.menuMode);
		waitForGameOver();

		// Four taps, two on each share button, add 200 in all: each button rewards only its first
		// tap.
		int wallet = game.scoreCoinsTotal;
		Assert.True(Host.Tap("BTN_twt"));
		Assert.True(Host.Tap("BTN_twt"));
		Assert.True(Host.Tap("BTN_fb"));
		Assert.True(Host.Tap("BTN_fb"));
		Assert.Equal(wallet + 200, game.scoreCoinsTotal);
		// The second Facebook tap still sends, it just earns nothing.
		Assert.Equal(2, output.ToString().Split("activity: fbSend").Length - 1);
		Assert.Null(GameObject.Find("twitter100"));
		Assert.True(Host.Tap("BTN_main_menu"));
		Assert.True(inView("menu_main"));
	}

	[Fact]
	public void ShopPagesBuysEquipsAndKeeps() {
		// 2500 coins: blade 2 and background 2 each cost 1000, leaving 500, too few for blade 5.
		save("coins", 2500);
		start();
		Assert.True(Host.Tap("BTN_shop"));
		Assert.True(Host.Tap("BTN_arrow_left"));
		// Left on the first page keeps the holder at 0.
		Assert.Equal(0, GameObject.Find("Shop_holder").transform.position.x);
		Assert.True(Host.Tap("BTN_shop_blades_2"));
		Assert.Equal(1500, game.scoreCoinsTotal);
		Assert.Equal(2, game.activeBlade);
		// Background 2 is not on the current page, so the tap finds no button.
		Assert.False(Host.Tap("BTN_shop_bkg_2"));
		for (int i = 0; i < 4; i++) Assert.True(Host.Tap("BTN_arrow_right"));
		Assert.Equal(-1800, GameObject.Find("Shop_holder").transform.position.x);
		Assert.True(Host.Tap("BTN_arrow_left"));
		Assert.True(Host.Tap("BTN_shop_bkg_2"));
		Assert.Equal(2, game.activeBkg);
		Assert.True(Host.Tap("BTN_arrow_left"));
		Assert.True(Host.Tap("BTN_shop_blades_5"));
		// Too few coins brings up the buy-coins alert and leaves the equipped blade as it was.
		Assert.True(inView("allert_buy_coins"));
		Assert.Equal(2, game.activeBlade);
		Assert.True(Host.Tap("BTN_allert_cancel"));
		Assert.False(inView("allert_buy_coins"));
		Assert.True(Host.Tap("BTN_shop_back"));
		Assert.True(inView("menu_main"));

		start();
		Assert.Equal(500, game.scoreCoinsTotal);
		Assert.Equal(new[] { 2, 2 }, new[] { game.activeBlade, game.activeBkg });
		// The opened arrays count from 0, so index 1 is item 2 and index 4 is blade 5.
		Assert.True(game.openedBlades[1] && game.openedBkgs[1] && !game.openedBlades[4]);
	}

	[Fact]
	public void PurchasesReachTheStoreWhichAnswersUnpaid() {
		start();
		Assert.True(Host.Tap("BTN_shop"));
		for (int i = 0; i < 3; i++) Assert.True(Host.Tap("BTN_arrow_right"));
		foreach (string item in new[] { "BTN_buy_500", "BTN_buy_addlife", "BTN_buy_noads", "BTN_buy_restore" }) Assert.True(Host.Tap(item));
		// Unpaid answers print per item and grant nothing: no coins, ads still on, no extra life.
		Assert.Contains("purchase of item 951 unpaid", output.ToString());
		Assert.Contains("purchase of item 955 unpaid", output.ToString());
		Assert.Contains("purchase of item 953 unpaid", output.ToString());
		Assert.Contains("activity: restorePurchases", output.ToString());
		Assert.False(Host.Android("purchasedNoAds", "YES"));
		Assert.Equal(0, game.scoreCoinsTotal);
		Assert.True(game.adEnabled && !game.additionalLife);

		SwarmStore.answerPaid = true;
		foreach (string item in new[] { "BTN_buy_500", "BTN_buy_addlife", "BTN_buy_noads" }) Assert.True(Host.Tap(item));
		// Paid answers add 5000 coins from the coin pack, turn ads off and give the extra life.
		Assert.Equal(5000, game.scoreCoinsTotal);
		Assert.True(!game.adEnabled && game.additionalLife);
		// Once the extra life is owned its button no longer takes a tap.
		Assert.False(Host.Tap("BTN_buy_addlife"));
	}

	[Fact]
	public void LeaderboardsSignInFirst() {
		start();
		Assert.True(Host.Tap("BTN_score_droid"));
		Assert.True(Host.Tap("BTN_swarm_droid"));
		// On Android the score button signs in before opening its leaderboard.
		Assert.Contains("swarm: signed in\nswarm: leaderboard 7825\n", output.ToString());
		Assert.Contains("swarm: dashboard", output.ToString());

		Swarm.logOut();
		play("BTN_zen");
		slice(waitFor(f => true));
		waitForGameOver();
		Assert.True(inView("allert_submit_score"));
		Assert.True(Host.Tap("BTN_allert_score_ok"));
		// Signed out again, a finished Zen round asks to submit, and OK sends the fruit score.
		Assert.Contains("swarm: score " + game.scoreFruits + " to leaderboard 9620", output.ToString());

		// On iPhone the score and achievement buttons go through the native activity instead.
		Application.platform = RuntimePlatform.IPhonePlayer;
		start();
		Assert.True(Host.Tap("BTN_score"));
		Assert.True(Host.Tap("BTN_ach"));
		Assert.Contains("activity: showLeaderboard\n", output.ToString());
		Assert.Contains("activity: showAchievements\n", output.ToString());
	}

	[Fact]
	public void LinksOpenAndTheBannerPausesTheGame() {
		start();
		Assert.True(Host.Tap("BTN_more"));
		Assert.True(Host.Tap("BTN_fs"));
		Assert.True(Host.Tap("BTN_bp"));
		Assert.Contains("activity: moreGamesPressed", output.ToString());
		Assert.Contains("open: http://games.example/", output.ToString());
		Assert.Contains("open: http://publisher.example/", output.ToString());
		play("BTN_classic");
		Assert.True(Host.Tap("banner_ipad"));
		// Tapping the banner pauses the running game as it opens the store link.
		Assert.True(game.gamePaused);
		Assert.Contains("open: itms-apps://", output.ToString());
	}

	[Fact]
	public void AndroidMessagesGoBackPauseAndSilence() {
		start();
		Assert.True(Host.Tap("BTN_shop"));
		Assert.True(Host.Android("androidBackPressed", ""));
		Assert.True(inView("menu_main"));
		Assert.True(Host.Tap("BTN_credits"));
		Assert.True(Host.Android("androidBackPressed", ""));
		Assert.True(inView("menu_main"));
		Assert.True(Host.Android("androidOnPause", ""));
		// Pause silences both music sources and resume gives them back volumes summing to 2.
		Assert.Equal(0, GameObject.Find("sound_menu").audio.volume + GameObject.Find("sound_game").audio.volume);
		Assert.True(Host.Android("androidOnResume", ""));
		Assert.Equal(2, GameObject.Find("sound_menu").audio.volume + GameObject.Find("sound_game").audio.volume);

		play("BTN_classic");
		// In play, back pauses and a second back resumes; on the main menu it asks to quit.
		Assert.True(Host.Android("androidBackPressed", ""));
		Assert.True(game.gamePaused);
		Assert.True(Host.Android("androidBackPressed", ""));
		Assert.False(game.gamePaused);
		waitForGameOver();
		Assert.True(Host.Tap("BTN_main_menu"));
		Assert.True(Host.Android("androidBackPressed", ""));
		Assert.True(Application.quitRequested);
	}
}
