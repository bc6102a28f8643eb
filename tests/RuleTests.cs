/*
 * Checks smaller rules the jobs rest on: taps that find no button, the delay before a new fruit
 * can be sliced, the Zen clock under pause, when a score is offered for submission and that paid
 * items outlast a restart.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The rules the jobs rest on.
public class RuleTests : GameTest {

	[Fact]
	public void TapsThatReachNoButtonChangeNothing() {
		start();
		// Twitter and resume buttons belong to other menus, so all three taps miss and each prints
		// one error.
		Assert.False(Host.Tap("BTN_nothing"));
		Assert.False(Host.Tap("BTN_twt"));
		Assert.False(Host.Tap("BTN_resume"));
		Assert.True(inView("menu_main"));
		Assert.Equal(3, output.ToString().Split("error: no button").Length - 1);
	}

	[Fact]
	public void AFruitJustLaunchedCannotBeSliced() {
		start();
		play("BTN_classic");
		// Unlike sliceable, this finds the fruit before canBeSliced turns on.
		System.Func<FruitClass> onScreen = () => Object.FindObjectsOfType(typeof(FruitClass)).Cast<FruitClass>().FirstOrDefault(f => f.part == 1 && f.inUse && f.transform.position.y > -240);
		waitUntil(() => onScreen(), 300);
		FruitClass fruit = onScreen();
		Assert.False(fruit.canBeSliced);
		slice(fruit);
		Assert.Equal(0, game.scoreFruits);
		slice(waitFor(f => f == fruit));
		Assert.Equal(1, game.scoreFruits);
	}

	[Fact]
	public void ZenClockSkipsPausedTime() {
		start();
		play("BTN_zen");
		// 30 seconds, 60 paused, 30 more: the round ends only after sixty played seconds.
		Host.Frames(30 * 60);
		Assert.True(Host.Tap("BTN_pause"));
		Host.Frames(60 * 60);
		Assert.True(Host.Tap("BTN_resume"));
		Assert.False(game.menuMode);
		Host.Frames(30 * 60);
		Assert.True(game.menuMode);
	}

	[Fact]
	public void OnlyANewBestAsksToSubmitIt() {
		start();
		play("BTN_classic");
		slice(waitFor(f => f.type < 9));
		waitForGameOver();
		Assert.True(inView("allert_submit_score"));
		Assert.True(Host.Tap("BTN_allert_score_no"));
		Assert.False(inView("allert_submit_score"));
		Assert.True(Host.Tap("BTN_again"));
		waitForGameOver();
		// The second round slices nothing, so its score is no new best and no prompt appears.
		Assert.False(inView("allert_submit_score"));
	}

	[Fact]
	public void PaidExtraLifeAndNoAdsLastAfterARestart() {
		SwarmStore.answerPaid = true;
		start();
		Assert.True(Host.Tap("BTN_shop"));
		for (int i = 0; i < 3; i++) Assert.True(Host.Tap("BTN_arrow_right"));
		Assert.True(Host.Tap("BTN_buy_addlife"));
		Assert.True(Host.Tap("BTN_buy_addlife"));
		Assert.True(Host.Tap("BTN_buy_noads"));

		start();
		Assert.True(game.additionalLife && !game.adEnabled);
		Assert.Equal(7700, GameObject.Find("BTN_buy_addlife").transform.position.x);
		Assert.Equal(7700, GameObject.Find("BTN_buy_noads").transform.position.x);
		play("BTN_classic");
		Assert.False(inView("banner_ipad"));
		// With the extra life, four lives are used without ending the round.
		waitUntil(() => livesUsed == 4, 6000);
		Assert.False(game.menuMode);
	}
}
