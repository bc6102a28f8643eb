/*
 * Turns a clickable scene object into a menu button whose behaviour depends on the object's own
 * name. On release it works through a long list of name checks that swap menus, pick a game mode,
 * toggle pause, buy and equip shop items, call the store, and open leaderboards or share links. It
 * does all of this through the MainLogic component on the "GameManager" object and that
 * component's GuiManager. Start records the button's original scale and looks up both managers
 * before any mouse events use them. Pressing or hovering enlarges the button by 10%, and Update
 * restores the recorded scale three frames later. Shop items spend MainLogic.scoreCoinsTotal and
 * record ownership in its openedBlades and openedBkgs arrays.
 */
using UnityEngine;
using Holoville.HOTween;

public class ButtonsClass : MonoBehaviour {
	
	/// <summary>
	/// The original local scale, captured once in Start. Hover and press multiply these stored
	/// values rather than the current scale, so repeated presses stay at 110% instead of growing
	/// each time.
	/// </summary>
	private float xScale;
	private float yScale;
	private float zScale;
	
	/// <summary>
	/// Counts frames since the last press or hover. Update restores the original scale when this
	/// reaches 3, and every press or hover resets it to 0.
	/// </summary>
	private int overCounter;

	private GuiManager GuiMgr;
	/// <summary>
	/// Public, but Start overwrites it with the GameManager's MainLogic, so a value assigned
	/// beforehand does not survive Start.
	/// </summary>
	public MainLogic GameMgr;
	
	/// <summary>
	/// Set by OnMouseDown on BTN_pause and cleared at the end of every OnMouseUp. Without it,
	/// releasing on BTN_pause would not toggle pause.
	/// </summary>
	private bool pausePressIn;
	
	void Start(){
		xScale = gameObject.transform.localScale.x;
		yScale = gameObject.transform.localScale.y;
		zScale = gameObject.transform.localScale.z;
		// Both managers come from the object named "GameManager". If that object is absent,
		// GetComponent is called on null and a NullReferenceException is thrown.
		GuiMgr = GameObject.Find("GameManager").GetComponent<MainLogic>().GuiMgr;
		GameMgr = GameObject.Find("GameManager").GetComponent<MainLogic>();
	}
	
	private void OnMouseDown() {
		// Scales from the stored originals: a button of scale (1,1,1) becomes (1.1,1.1,1.1)
		// however often it is pressed.
		transform.localScale = new Vector3(xScale*1.1f, yScale*1.1f, zScale*1.1f);
		// Restarts the three-frame countdown, so the button stays enlarged while it keeps being
		// pressed or re-entered.
		overCounter = 0;
		if(gameObject.name == "BTN_pause"){
			pausePressIn = true;
		}
	}
	private void OnMouseEnter() {
		transform.localScale = new Vector3(xScale*1.1f, yScale*1.1f, zScale*1.1f);
		overCounter = 0;
	}

	/// <summary>
	/// The name checks are independent ifs, not else-ifs. Each button name appears in exactly one
	/// block, so one release acts once, after which pausePressIn is cleared.
	/// </summary>
	public void OnMouseUp() {
		// GuiMgr is fetched again if it is still null, for example when release arrives before
		// Start has run. GameMgr gets no such check.
		if(!GuiMgr){
			GuiMgr = GameObject.Find("GameManager").GetComponent<MainLogic>().GuiMgr;
		}
		
			if (gameObject.name == "BTN_play") {
				GuiMgr.swapMenus(GameObject.Find("menu_main"), GameObject.Find("menu_modes"));
			}
			
			// The three mode buttons differ only in the zen_mode and rage_mode pair: classic is
			// false/false, rage is false/true and zen is true/false. The flags are set before
			// startGame is called.
			if (gameObject.name == "BTN_classic") {
				GameMgr.zen_mode = false;
				GameMgr.rage_mode = false;
				Debug.Log("PLAY PRESSED");
				// This looks up MainLogic again by name; it is the same component Start stored in
				// GameMgr.
				GameObject.Find("GameManager").GetComponent<MainLogic>().startGame();
				GameMgr.hideGKbuttons();
				GameMgr.hideAndroidScore();
			}
			if (gameObject.name == "BTN_rage") {
				GameMgr.zen_mode = false;
				GameMgr.rage_mode = true;
				Debug.Log("PLAY PRESSED");
				GameObject.Find("GameManager").GetComponent<MainLogic>().startGame();
				GameMgr.hideGKbuttons();
				GameMgr.hideAndroidScore();
			}
			if (gameObject.name == "BTN_zen") {
				GameMgr.zen_mode = true;
				GameMgr.rage_mode = false;
				Debug.Log("PLAY PRESSED");
				GameObject.Find("GameManager").GetComponent<MainLogic>().startGame();
				GameMgr.hideGKbuttons();
				GameMgr.hideAndroidScore();
			}
			if (gameObject.name == "BTN_credits") {
				GuiMgr.swapMenus(GameObject.Find("menu_main"), GameObject.Find("menu_credits"));
				GameMgr.inMenuCredits = true;
			}
			if (gameObject.name == "BTN_credits_back") {
				GuiMgr.swapMenus(GameObject.Find("menu_credits"), GameObject.Find("menu_main"));
				GameMgr.inMenuCredits = false;
			}
		
			// Leaving the shop clears shopMode and calls saveGame before the menus swap back. The
			// "shopBackPressed" notification goes out only when adEnabled is true.
			if (gameObject.name == "BTN_shop_back") {
				GameMgr.shopMode = false;
				GameMgr.saveGame();
				GuiMgr.swapMenus(GameObject.Find("menu_shop"), GameObject.Find("menu_main"));
				GameMgr.showGKbuttons();
				GameMgr.showAndroidScore();
				GameMgr.hideBkgUp();
				GameMgr.inMenuShop = false;
				
				if (GameMgr.adEnabled) {
					GameMgr._ActivityObject.Call("shopBackPressed");
				}
			}
			if (gameObject.name == "BTN_shop") {
				// The coin display is refreshed before the shop is shown, and the game-over menu
				// is moved aside to x 800 so it is out of view.
				GuiMgr.updateShopCoins();
				
				GameObject.Find("menu_gameover").transform.position = new Vector3(800,0,0);
				
				GuiMgr.swapMenus(GameObject.Find("menu_main"), GameObject.Find("menu_shop"));
				
				GameMgr.hideGKbuttons();
				GameMgr.hideTWbuttons();
				

				
				GameMgr.shopMode = true;
				
				GameMgr.hideAndroidScore();
				
				GameMgr.showBkgUp();
				
				GameMgr.inMenuShop = true;
				
				if (GameMgr.adEnabled) {
					GameMgr._ActivityObject.Call("shopPressed");
				}
				
				
			}
		if (gameObject.name == "BTN_more") {
			
			// Unlike the shop notifications, this call is not guarded by adEnabled.
			GameMgr._ActivityObject.Call("moreGamesPressed");
			
		}
			
		
			if (gameObject.name == "BTN_again") {
				GameObject
					.Find("GameManager")
					.GetComponent<MainLogic>()
					.startGame();
					
					GameMgr.hideGKbuttons();
					GameMgr.hideTWbuttons();
					GameMgr.hideAndroidScore();
					
			}
		
			if (gameObject.name == "BTN_main_menu") {
				
				GameMgr.hideTWbuttons();
				
				
				GuiMgr.swapMenus(GameObject.Find("menu_gameover"), GameObject.Find("menu_main"));
			}
			
			if (gameObject.name == "BTN_arrow_left") {
			
				// The shop holder pages in steps of 600 and is clamped to the range -1800..0,
				// which gives four positions. Example: at -600, a left click gives 0; the clamp
				// leaves it there, the left arrow is dimmed to translucent grey, and the right
				// arrow is restored to full white.
				GuiMgr.shopHolderPosX += 600;
				if(GuiMgr.shopHolderPosX > 0){
					GuiMgr.shopHolderPosX = 0;
				}
				
				if(GuiMgr.shopHolderPosX == 0){
					GameObject.Find("BTN_arrow_left").renderer.material.color = new Color(0.5f,0.5f,0.5f,0.3f);
				}
				
				
				GameObject.Find("BTN_arrow_right").renderer.material.color = new Color(1,1,1,1);
				
				// HOTween animates the holder's "position" to the new x over 0.25 seconds, and y
				// and z are set to 0.
				HOTween.To(GameObject.Find("Shop_holder").transform, 0.25f, "position", new Vector3(GuiMgr.shopHolderPosX,0,0));
			}
		
			if (gameObject.name == "BTN_arrow_right") {
			
				// Mirror of the left arrow. Example: from -1200 a right click gives -1800, which
				// is the lower clamp, so the right arrow is dimmed.
				GuiMgr.shopHolderPosX -= 600;
				if(GuiMgr.shopHolderPosX < -1800){
					GuiMgr.shopHolderPosX = -1800;
				}
				
				if(GuiMgr.shopHolderPosX == -1800){
					GameObject.Find("BTN_arrow_right").renderer.material.color = new Color(0.5f,0.5f,0.5f,0.3f);
				}
				GameObject.Find("BTN_arrow_left").renderer.material.color = new Color(1,1,1,1);
				
				HOTween.To(GameObject.Find("Shop_holder").transform, 0.25f, "position", new Vector3(GuiMgr.shopHolderPosX,0,0));
			}
			
			//pause

			
			if (((gameObject.name == "BTN_pause" && pausePressIn) || gameObject.name == "BTN_resume")) {
				// One handler both pauses and resumes by flipping gamePaused. Pausing brings
				// dark_bkg forward to z -180, drops menu_pause to y -600 and tweens it up to the
				// centre. Resuming moves the backdrop to y 600 and tweens the menu up out of view.
				GameMgr.gamePaused = !GameMgr.gamePaused;
				if (GameMgr.gamePaused) {
					
					GameObject.Find("dark_bkg").transform.position = new Vector3(0,0,-180);
					
					GameObject.Find("menu_pause").transform.position = new Vector3(0,-600,-180);
					HOTween.To(GameObject.Find("menu_pause").transform, 0.25f, "position", new Vector3(0,0,-180));
					
					// The pause button is hidden while paused, so BTN_resume is the way back, and
					// it is re-enabled on resume.
					GuiMgr.btn_pause.SetActiveRecursively(false);
					

					
				} else {
					
					GameObject.Find("dark_bkg").transform.position = new Vector3(0,600,-180);
					
					HOTween.To(GameObject.Find("menu_pause").transform, 0.25f, "position", new Vector3(0,600,-180));
					
					
					GuiMgr.btn_pause.SetActiveRecursively(true);
				}
			}
			
			
			//item buy
			
			if (gameObject.name == "BTN_buy_500") {
				// The real-money items are handed straight to StoreMgr; no coins are spent here.
				GameMgr.StoreMgr.buy5000coins();
			}
			if (gameObject.name == "BTN_buy_addlife") {
				GameMgr.StoreMgr.buyAddLife();
			}
			if (gameObject.name == "BTN_buy_noads") {
				GameMgr.StoreMgr.buyNoAds();
			}
			if (gameObject.name == "BTN_buy_restore") {
				GameMgr.StoreMgr.restorePurchases();
			}
			
			//swords shop
			
			if (gameObject.name == "BTN_shop_blades_1") {
				// Blade 1 needs no ownership check. The texture scale and offset pick a strip of a
				// shared atlas: a y scale of 0.04 at offset 0.96 shows the top 4% of the texture.
				GameMgr.blade_blue.renderer.material.mainTextureScale = new Vector2(0.75f,0.04f);
				GameMgr.blade_blue.renderer.material.mainTextureOffset = new Vector2(0,0.96f);
				GameMgr.showBlade(Random.value*360);
				GameMgr.trail_1.SetActiveRecursively(true);
				GameMgr.trail_2.SetActiveRecursively(false);
				GameMgr.trail_3.SetActiveRecursively(false);
				GameMgr.trail_4.SetActiveRecursively(false);
				GameMgr.trail_fire.SetActiveRecursively(false);
				GameMgr.trail_rainbow.SetActiveRecursively(false);
				// Only the chosen trail is left active, and cubeTrail is pointed at that same
				// object.
				GameMgr.cubeTrail = GameMgr.trail_1;
				GameMgr.setBladesNoParticles();
				
				// activeBlade is numbered from 1, while openedBlades is indexed from 0; blade n is
				// stored at openedBlades[n-1].
				GameMgr.activeBlade = 1;
				playSlashSound();
				
			}
			if (gameObject.name == "BTN_shop_blades_2") {
				// Buying and equipping happen in the same click. If the item is not owned and the
				// coins suffice, buyItem deducts the price and the flag is set, so the second
				// check then equips it. Example: 1500 coins on this 1000-coin blade leaves 500 and
				// equips it, while 900 coins shows the alert and changes nothing. An owned blade
				// is equipped without charge.
				if (!GameMgr.openedBlades[1]) {
					if (GameMgr.scoreCoinsTotal >= 1000) {
						buyItem(1000);
						GameMgr.openedBlades[1] = true;
					} else {
						showAllert();
					}
				}
				if (GameMgr.openedBlades[1]) {
					GameMgr.blade_blue.renderer.material.mainTextureScale = new Vector2(0.75f,0.04f);
					GameMgr.blade_blue.renderer.material.mainTextureOffset = new Vector2(0,0.88f);
					GameMgr.showBlade(Random.value*360);
					GameMgr.trail_1.SetActiveRecursively(false);
					GameMgr.trail_2.SetActiveRecursively(true);
					GameMgr.trail_3.SetActiveRecursively(false);
					GameMgr.trail_4.SetActiveRecursively(false);
					GameMgr.trail_fire.SetActiveRecursively(false);
					GameMgr.trail_rainbow.SetActiveRecursively(false);
					GameMgr.cubeTrail = GameMgr.trail_2;
					GameMgr.setBladesNoParticles();
					GameMgr.activeBlade = 2;
					playSlashSound();
				}
			}
			if (gameObject.name == "BTN_shop_blades_3") {
				if (!GameMgr.openedBlades[2]) {
					if (GameMgr.scoreCoinsTotal >= 1000) {
						buyItem(1000);
						GameMgr.openedBlades[2] = true;
					} else {
						showAllert();
					}
				}
				if (GameMgr.openedBlades[2]) {
					GameMgr.blade_blue.renderer.material.mainTextureScale = new Vector2(0.75f,0.05f);
					GameMgr.blade_blue.renderer.material.mainTextureOffset = new Vector2(0,0.8f);
					GameMgr.showBlade(Random.value*360);
					GameMgr.trail_1.SetActiveRecursively(false);
					GameMgr.trail_2.SetActiveRecursively(false);
					GameMgr.trail_3.SetActiveRecursively(true);
					GameMgr.trail_4.SetActiveRecursively(false);
					GameMgr.trail_fire.SetActiveRecursively(false);
					GameMgr.trail_rainbow.SetActiveRecursively(false);
					GameMgr.cubeTrail = GameMgr.trail_3;
					GameMgr.setBladesNoParticles();
					GameMgr.activeBlade = 3;
					playSlashSound();
				}
			}
			if (gameObject.name == "BTN_shop_blades_4") {
				if (!GameMgr.openedBlades[3]) {
					if (GameMgr.scoreCoinsTotal >= 1000) {
						buyItem(1000);
						GameMgr.openedBlades[3] = true;
					} else {
						showAllert();
					}
				}
				if (GameMgr.openedBlades[3]) {
					GameMgr.blade_blue.renderer.material.mainTextureScale = new Vector2(0.75f,0.05f);
					GameMgr.blade_blue.renderer.material.mainTextureOffset = new Vector2(0,0.72f);
					GameMgr.showBlade(Random.value*360);
					
					GameMgr.trail_1.SetActiveRecursively(false);
					GameMgr.trail_2.SetActiveRecursively(false);
					GameMgr.trail_3.SetActiveRecursively(false);
					GameMgr.trail_4.SetActiveRecursively(true);
					GameMgr.trail_fire.SetActiveRecursively(false);
					GameMgr.trail_rainbow.SetActiveRecursively(false);
					GameMgr.cubeTrail = GameMgr.trail_4;
					GameMgr.setBladesNoParticles();
					GameMgr.activeBlade = 4;
					playSlashSound();
				}
			}
			if (gameObject.name == "BTN_shop_blades_5") {
				if (!GameMgr.openedBlades[4]) {
					// Blades 5 to 8 cost 2000 coins instead of 1000, but follow the same
					// buy-then-equip flow.
					if (GameMgr.scoreCoinsTotal >= 2000) {
						buyItem(2000);
						GameMgr.openedBlades[4] = true;
					} else {
						showAllert();
					}
				}
				if (GameMgr.openedBlades[4]) {
					GameMgr.blade_blue.renderer.material.mainTextureScale = new Vector2(0.75f,0.05f);
					GameMgr.blade_blue.renderer.material.mainTextureOffset = new Vector2(0,0.72f);
					GameMgr.showBlade(Random.value*360);
					GameMgr.trail_1.SetActiveRecursively(false);
					GameMgr.trail_2.SetActiveRecursively(false);
					GameMgr.trail_3.SetActiveRecursively(false);
					GameMgr.trail_4.SetActiveRecursively(false);
					GameMgr.trail_fire.SetActiveRecursively(false);
					GameMgr.trail_rainbow.SetActiveRecursively(true);
					GameMgr.cubeTrail = GameMgr.trail_rainbow;
					GameMgr.setBladesNoParticles();
					GameMgr.activeBlade = 5;
					playSlashSound();
				}
			}
			if (gameObject.name == "BTN_shop_blades_6") {
				if (!GameMgr.openedBlades[5]) {
					if (GameMgr.scoreCoinsTotal >= 2000) {
						buyItem(2000);
						GameMgr.openedBlades[5] = true;
					} else {
						showAllert();
					}
				}
				if (GameMgr.openedBlades[5]) {
					GameMgr.blade_blue.renderer.material.mainTextureScale = new Vector2(0.75f,0.04f);
					GameMgr.blade_blue.renderer.material.mainTextureOffset = new Vector2(0,0.96f);
					GameMgr.showBlade(Random.value*360);
					GameMgr.trail_1.SetActiveRecursively(true);
					GameMgr.trail_2.SetActiveRecursively(false);
					GameMgr.trail_3.SetActiveRecursively(false);
					GameMgr.trail_4.SetActiveRecursively(false);
					GameMgr.trail_fire.SetActiveRecursively(false);
					GameMgr.trail_rainbow.SetActiveRecursively(false);
					GameMgr.cubeTrail = GameMgr.trail_1;
					// Blades 6, 7 and 8 each call their own particle setter instead of
					// setBladesNoParticles.
					GameMgr.setBladeBubbles();
					GameMgr.activeBlade = 6;
					playSlashSound();
				}
			}
			if (gameObject.name == "BTN_shop_blades_7") {
				if (!GameMgr.openedBlades[6]) {
					if (GameMgr.scoreCoinsTotal >= 2000) {
						buyItem(2000);
						GameMgr.openedBlades[6] = true;
					} else {
						showAllert();
					}
				}
				if (GameMgr.openedBlades[6]) {
					GameMgr.blade_blue.renderer.material.mainTextureScale = new Vector2(0.75f,0.05f);
					GameMgr.blade_blue.renderer.material.mainTextureOffset = new Vector2(0,0.72f);
					GameMgr.showBlade(Random.value*360);
					GameMgr.trail_1.SetActiveRecursively(false);
					GameMgr.trail_2.SetActiveRecursively(false);
					GameMgr.trail_3.SetActiveRecursively(false);
					GameMgr.trail_4.SetActiveRecursively(true);
					GameMgr.trail_fire.SetActiveRecursively(false);
					GameMgr.trail_rainbow.SetActiveRecursively(false);
					GameMgr.cubeTrail = GameMgr.trail_4;
					GameMgr.setBladesStars();
					GameMgr.activeBlade = 7;
					playSlashSound();
				}
			}
			if (gameObject.name == "BTN_shop_blades_8") {
				if (!GameMgr.openedBlades[7]) {
					if (GameMgr.scoreCoinsTotal >= 2000) {
						buyItem(2000);
						GameMgr.openedBlades[7] = true;
					} else {
						showAllert();
					}
				}
				if (GameMgr.openedBlades[7]) {
					GameMgr.blade_blue.renderer.material.mainTextureScale = new Vector2(0.75f,0.05f);
					GameMgr.blade_blue.renderer.material.mainTextureOffset = new Vector2(0,0.72f);
					GameMgr.showBlade(Random.value*360);
					GameMgr.trail_1.SetActiveRecursively(false);
					GameMgr.trail_2.SetActiveRecursively(false);
					GameMgr.trail_3.SetActiveRecursively(false);
					GameMgr.trail_4.SetActiveRecursively(false);
					GameMgr.trail_fire.SetActiveRecursively(true);
					GameMgr.trail_rainbow.SetActiveRecursively(false);
					GameMgr.cubeTrail = GameMgr.trail_fire;
					GameMgr.setBladesFire();
					GameMgr.activeBlade = 8;
					playSlashSound();
				}
			}
			
			//bkg shop
			
			if (gameObject.name == "BTN_shop_bkg_1") {
				// The backgrounds share a 2x2 atlas: at a scale of 0.5, offsets (0,0.5),
				// (0.5,0.5), (0,0) and (0.5,0) show one quadrant each for backgrounds 1 to 4. The
				// scene "bkg" and bkg_up_inside get the same quadrant so that they match.
				GameObject.Find("bkg").renderer.material.mainTextureScale = new Vector2(0.5f,0.5f);
				GameObject.Find("bkg").renderer.material.mainTextureOffset = new Vector2(0,0.5f);
				
				GameMgr.bkg_up_inside.renderer.material.mainTextureScale = new Vector2(0.5f,0.5f);
				GameMgr.bkg_up_inside.renderer.material.mainTextureOffset = new Vector2(0,0.5f);
				
				GameMgr.activeBkg = 1;
				playLaunchSound();
			}
			if (gameObject.name == "BTN_shop_bkg_2") {
				Debug.Log("Mouse Up: BTN_shop_bkg_2");
				Debug.Log("GameMgr.openedBkgs[1] opened: " + GameMgr.openedBkgs[1]);
			
				// Same buy-then-apply flow as the blades; backgrounds 2 to 4 cost 1000 coins, and
				// background 1 is free.
				if (!GameMgr.openedBkgs[1]) {
					if (GameMgr.scoreCoinsTotal >= 1000) {
						buyItem(1000);
						GameMgr.openedBkgs[1] = true;
					} else {
						showAllert();
					}
				}
				if (GameMgr.openedBkgs[1]) {
					GameObject.Find("bkg").renderer.material.mainTextureScale = new Vector2(0.5f,0.5f);
					GameObject.Find("bkg").renderer.material.mainTextureOffset = new Vector2(0.5f,0.5f);
					
					GameMgr.bkg_up_inside.renderer.material.mainTextureScale = new Vector2(0.5f,0.5f);
					GameMgr.bkg_up_inside.renderer.material.mainTextureOffset = new Vector2(0.5f,0.5f);
					
					GameMgr.activeBkg = 2;
					playLaunchSound();
				}
			}
			if (gameObject.name == "BTN_shop_bkg_3") {
				if (!GameMgr.openedBkgs[2]) {
					if (GameMgr.scoreCoinsTotal >= 1000) {
						buyItem(1000);
						GameMgr.openedBkgs[2] = true;
					} else {
						showAllert();
					}
				}
				if (GameMgr.openedBkgs[2]) {
					GameObject.Find("bkg").renderer.material.mainTextureScale = new Vector2(0.5f,0.5f);
					GameObject.Find("bkg").renderer.material.mainTextureOffset = new Vector2(0f,0f);
					
					GameMgr.bkg_up_inside.renderer.material.mainTextureScale = new Vector2(0.5f,0.5f);
					GameMgr.bkg_up_inside.renderer.material.mainTextureOffset = new Vector2(0f,0f);
					
					GameMgr.activeBkg = 3;
					playLaunchSound();
				}
			}
			if (gameObject.name == "BTN_shop_bkg_4") {
				if (!GameMgr.openedBkgs[3]) {
					if (GameMgr.scoreCoinsTotal >= 1000) {
						buyItem(1000);
						GameMgr.openedBkgs[3] = true;
					} else {
						showAllert();
					}
				}
				if (GameMgr.openedBkgs[3]) {
					GameObject.Find("bkg").renderer.material.mainTextureScale = new Vector2(0.5f,0.5f);
					GameObject.Find("bkg").renderer.material.mainTextureOffset = new Vector2(0.5f,0f);
					
					GameMgr.bkg_up_inside.renderer.material.mainTextureScale = new Vector2(0.5f,0.5f);
					GameMgr.bkg_up_inside.renderer.material.mainTextureOffset = new Vector2(0.5f,0f);
					
					GameMgr.activeBkg = 4;
					playLaunchSound();
				}
			}
			
			//buy allert
			
			if(gameObject.name == "BTN_allert_cancel"){
				// Both buttons dismiss the coin alert by moving the backdrop up to y 600 and
				// tweening the alert up to y 600. BTN_buyMoreCoins then also starts the coin
				// purchase.
				GameObject.Find("dark_bkg").transform.position = new Vector3(0,600,-180);
				HOTween.To(GameObject.Find("allert_buy_coins").transform, 0.25f, "position", new Vector3(0,600,0));
			}
			
			if(gameObject.name == "BTN_buyMoreCoins"){
				GameObject.Find("dark_bkg").transform.position = new Vector3(0,600,-180);
				HOTween.To(GameObject.Find("allert_buy_coins").transform, 0.25f, "position", new Vector3(0,600,0));
				
				GameMgr.StoreMgr.buy5000coins();
			}
			
			//submit score
			
			if(gameObject.name == "BTN_allert_score_no"){
				// The "no" and "ok" answers dismiss the score prompt the same way; "ok" also
				// starts Swarm and records login type 1.
				GameObject.Find("dark_bkg").transform.position = new Vector3(0,600,-180);
				HOTween.To(GameObject.Find("allert_submit_score").transform, 0.25f, "position", new Vector3(0,600,0));
			}
			
			if(gameObject.name == "BTN_allert_score_ok"){
				GameObject.Find("dark_bkg").transform.position = new Vector3(0,600,-180);
				HOTween.To(GameObject.Find("allert_submit_score").transform, 0.25f, "position", new Vector3(0,600,0));
				Swarm.init (0, "YOUR_SWARM_APP_KEY");
				GameMgr.swarmLoginTipe = 1;
			}
			
			//Help menu
			
			if(gameObject.name == "BTN_next_h_1"){
				// The help pages slide right to left. The next page is activated and placed at x
				// 800 off-screen, then the current page tweens to -800 while the next tweens to 0.
				GameMgr.menuHelp2.SetActiveRecursively(true);
				GameMgr.menuHelp2.transform.position = new Vector3(800,0f,0f);
				
				HOTween.To(GameMgr.menuHelp1.transform, 0.25f, "position", new Vector3(-800f,0f,0f));
				HOTween.To(GameMgr.menuHelp2.transform, 0.25f, "position", new Vector3(0f,0f,0f));
				
			}
			
			if(gameObject.name == "BTN_next_h_2"){
				// Page 1 is already off-screen at this point, so deactivating it does not cut into
				// the slide.
				GameMgr.menuHelp1.SetActiveRecursively(false);
				GameMgr.menuHelp3.SetActiveRecursively(true);
				GameMgr.menuHelp3.transform.position = new Vector3(800,0f,0f);
				
				HOTween.To(GameMgr.menuHelp2.transform, 0.25f, "position", new Vector3(-800f,0f,0f));
				HOTween.To(GameMgr.menuHelp3.transform, 0.25f, "position", new Vector3(0f,0f,0f));
			}
			
			if(gameObject.name == "BTN_next_h_3"){
				GameMgr.menuHelp2.SetActiveRecursively(false);
				
				HOTween.To(GameMgr.menuHelp3.transform, 0.25f, "position", new Vector3(-800f,0f,0f));
				// Finishing the help slides page 3 away and clears gamePaused.
				GameMgr.gamePaused = false;
				
				// On the first run, finishing the help only clears firstRun; on later runs it
				// calls the banner method instead.
				if(GameMgr.firstRun){
					GameMgr.firstRun = false;
				} else {
					GameMgr.addMobclixBanner();
				}
			}
			
		if (gameObject.name == "BTN_fs") {
			Application.OpenURL("http://games.example/?utm_source=Android&utm_medium=FruitSlasher3D");
		}
		
		if (gameObject.name == "BTN_bp") {
			Application.OpenURL("http://publisher.example/?utm_source=Android&utm_medium=FruitSlasher3D");
		}
		
		if (gameObject.name == "BTN_score") {
			GameMgr.showLeaderboard();
		}
		
		if (gameObject.name == "BTN_ach") {
			GameMgr.showAchievements();
		}
		
		if (gameObject.name == "BTN_twt") {
			// The share text includes scoreFruits. twitterAllowed gates a one-time bonus: the flag
			// and the "+100" marker are cleared first, and then the total text is rewritten.
			// Example: 250 coins become "TOTAL COINS: 350".
			Application.OpenURL("https://twitter.com/share?text=I just sliced "+GameMgr.scoreFruits+" fruits in Fruit Slasher 3D game. Can you beat me ?&url=https://play.google.com/store/apps/details?id=com.ralmevo.fruitslasher3d");
			
			if(GameMgr.twitterAllowed){
				GameMgr.twitterAllowed = false;
				GameMgr.twitter100.SetActiveRecursively(false);
				
				GameMgr.scoreCoinsTotal += 100;
				GameObject.Find("text_money_total").GetComponent<TextMesh>().text = "TOTAL COINS: " + GameMgr.scoreCoinsTotal;
				
				GameMgr.showTWbuttons();
			}
		}
		
		if (gameObject.name == "BTN_fb") {
			// Same one-time 100-coin reward as the share button above, gated by fbAllowed, after
			// StoreMgr.fbSend is called.
			GameMgr.StoreMgr.fbSend();
			
			if(GameMgr.fbAllowed){
				GameMgr.fbAllowed = false;
				GameMgr.fb100.SetActiveRecursively(false);
				
				GameMgr.scoreCoinsTotal += 100;
				GameObject.Find("text_money_total").GetComponent<TextMesh>().text = "TOTAL COINS: " + GameMgr.scoreCoinsTotal;
				
				GameMgr.showTWbuttons();
			}
		}
		
		if (gameObject.name == "banner_ipad") {
			// This repeats the pause steps from the pause branch, but only when the game is not
			// already paused, so it never resumes. It then opens a store page chosen by isPad.
			if (GameMgr.gamePaused == false) {
				GameMgr.gamePaused = !GameMgr.gamePaused;
				
				GameObject.Find("dark_bkg").transform.position = new Vector3(0,0,-180);
				
				GameObject.Find("menu_pause").transform.position = new Vector3(0,-600,-180);
				HOTween.To(GameObject.Find("menu_pause").transform, 0.25f, "position", new Vector3(0,0,-180));
				
				GuiMgr.btn_pause.SetActiveRecursively(false);
			}
			if (GameMgr.isPad()) {
				Application.OpenURL("itms-apps://itunes.apple.com/us/app/go!-football-hd/id470853797?mt=8");
			} else {
				Application.OpenURL("itms-apps://itunes.apple.com/app/go!-football/id467940845?mt=8");
			}
		}
		
		if (gameObject.name == "BTN_score_droid") {
			// When logged in, the leaderboard follows the mode, with rage checked before zen and
			// classic as the fallback. Otherwise the login type is recorded as 3 before Swarm is
			// started.
			if (Swarm.isLoggedIn()) {
				if (GameMgr.rage_mode) {
					SwarmLeaderboard.showLeaderboard(9622);
				} else if (GameMgr.zen_mode) {
					SwarmLeaderboard.showLeaderboard(9620);
				} else {
					SwarmLeaderboard.showLeaderboard(7825);
				}
			} else {
				GameMgr.swarmLoginTipe = 3;
				Swarm.init (0, "YOUR_SWARM_APP_KEY");
			}
		}
		
		if (gameObject.name == "BTN_swarm_droid") {
			if (Swarm.isLoggedIn()) {
				// When not logged in, type 4 marks a login started from this button instead of the
				// dashboard.
				Swarm.showDashboard();
			} else {
				GameMgr.swarmLoginTipe = 4;
				Swarm.init (0, "YOUR_SWARM_APP_KEY");
			}
		}
			
			
		
		// Cleared after every release, so each pause toggle needs a fresh press on BTN_pause.
		pausePressIn = false;
	}
	
	/// <summary>
	/// Deducts without checking the balance, so callers test scoreCoinsTotal &gt;= price first. It
	/// then hides this button's "text" and "padlock" children; if either child is missing, Find
	/// returns null and the access throws.
	/// </summary>
	private void buyItem(int price) {
		GameMgr.scoreCoinsTotal = GameMgr.scoreCoinsTotal-price;
		
		GuiMgr.updateShopCoins();
		
		gameObject.transform.Find("text").gameObject.active = false;
		gameObject.transform.Find("padlock").gameObject.active = false;
	}
	
	/// <summary>
	/// Hides the same price label and padlock as buyItem but charges nothing, for an item that is
	/// already owned.
	/// </summary>
	public void openBuyedItem() {
		gameObject.transform.Find("text").gameObject.active = false;
		gameObject.transform.Find("padlock").gameObject.active = false;
	}
	
	private void playSlashSound() {
		// Random.value lies in 0..1, so each of the two slash sounds plays about half the time.
		if (Random.value>0.5f) {
			GameMgr.audio.PlayOneShot(GameMgr.sound_slash);
		} else {
			GameMgr.audio.PlayOneShot(GameMgr.sound_slash2);
		}
	}
	
	private void playLaunchSound() {
		GameMgr.audio.PlayOneShot(GameMgr.sound_launch);
	}
	
	public void buyAddLife() {
		// Moves this button off to x 7700 and places the "owned_life" holder at local x 1929, with
		// y and z taken from the holder's world position, then calls animateNoMat on its xManager.
		transform.position = new Vector3(7700,transform.position.y,transform.position.z);
		GameObject OwnedHolder = GameObject.Find("owned_life");
		OwnedHolder.transform.localPosition = new Vector3(1929,OwnedHolder.transform.position.y,OwnedHolder.transform.position.z);
		OwnedHolder.GetComponent<xManager>().animateNoMat();
	}
	
	public void buyNoAds() {
		Debug.Log ("BUY NO ADS !!!");
		// Same swap as buyAddLife, using the "owned_ads" holder.
		transform.position = new Vector3(7700,transform.position.y,transform.position.z);
		GameObject OwnedHolder = GameObject.Find("owned_ads");
		OwnedHolder.transform.localPosition = new Vector3(1929,OwnedHolder.transform.position.y,OwnedHolder.transform.position.z);
		OwnedHolder.GetComponent<xManager>().animateNoMat();
	}
	
	private void showAllert() {
		// The reverse of the dismissal: the backdrop comes forward to z -180, and the alert starts
		// at y -600 and tweens up to the origin.
		GameObject.Find("dark_bkg").transform.position = new Vector3(0,0,-180);
		GameObject.Find("allert_buy_coins").transform.position = new Vector3(0,-600,0);
		HOTween.To(GameObject.Find("allert_buy_coins").transform, 0.25f, "position", new Vector3(0,0,0));
	}
	
	/// <summary>
	/// The counter rises every frame and the scale is reset only when it equals 3. Example: a press
	/// sets it to 0; the next three Updates give 1, 2 and 3, and on 3 the original scale returns.
	/// After that, nothing rewrites the scale until the next press or hover.
	/// </summary>
	void Update() {
		overCounter++;
		if(overCounter == 3){
			transform.localScale = new Vector3(xScale, yScale, zScale);
		}
	}


}
