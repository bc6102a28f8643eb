/*
 * Runs one play session from the game manager object. Start loads saved progress into public
 * fields and sets which score and share buttons are shown. The first Update, which comes after
 * every Start, pushes that state through the shop buttons and collects the active fruit, coin and
 * splash pools, which are never refilled. Outside code calls startGame and showGameOver. Between
 * them, each Update reads the finger to slice whole fruits and launches waves from free pooled
 * fruits. showGameOver adds the game's coins to the wallet, records a best score for the current
 * mode and saves everything to PlayerPrefs.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;

public class MainLogic : MonoBehaviour {
	
	public GuiManager GuiMgr;
	public StoreManager StoreMgr;
	public AndroidJavaObject _ActivityObject;
	
	public bool zen_mode;
	public bool rage_mode;
	/// <summary>
	/// True until startGame runs, so Update only does its setup and the Swarm follow-up while menus
	/// are up.
	/// </summary>
	public bool menuMode=true;
	public bool gamePaused;
	public bool shopMode;
	public bool inMenuShop;
	public bool inMenuCredits;
	/// <summary>
	/// When set, startGame shows the first help screen and pauses instead of showing a banner.
	/// </summary>
	public bool firstRun;
	public bool adEnabled;
	/// <summary>
	/// Picks between the AdMob banner and the local banner in addMobclixBanner.
	/// </summary>
	public bool adCreated;
	public bool additionalLife;
	public bool bannerVisible;
	public bool internetEnabled;
	public bool twitterAllowed;
	public bool fbAllowed;
	
	public int scoreFruits;
	public int scoreCoins;
	public int scoreCoinsTotal;
	public int activeBlade;
	public int activeBkg;
	/// <summary>
	/// Uses the four values named in launchFruits. The value 4 also makes the next wave wait until
	/// no whole fruit is in flight.
	/// </summary>
	public int launchMode;
	/// <summary>
	/// A pending action (1-4) that swarmFollowUp carries out once sign-in has gone through. 0 means
	/// none.
	/// </summary>
	public int swarmLoginTipe;
	
	/// <summary>
	/// Indexed by blade or background number minus 1. Index 0 is set true on every load.
	/// </summary>
	public bool[] openedBlades=new bool[8];
	public bool[] openedBkgs=new bool[4];
	
	public GameObject blade_blue;
	public GameObject cubeTrail;
	public GameObject trail_1;
	public GameObject trail_2;
	public GameObject trail_3;
	public GameObject trail_4;
	public GameObject trail_fire;
	public GameObject trail_rainbow;
	public GameObject blade_bubbles;
	public GameObject blade_stars;
	public GameObject blade_fire;
	public GameObject bkg_up;
	public GameObject bkg_up_inside;
	public GameObject menuHelp1;
	public GameObject menuHelp2;
	public GameObject menuHelp3;
	public GameObject twitter100;
	public GameObject fb100;
	
	public AudioClip sound_slash;
	public AudioClip sound_slash2;
	public AudioClip sound_launch;
	public AudioClip sound_bonus;
	public AudioClip sound_fol;
	
	// classic, rage, zen
	private int[] bestScores=new int[3];
	
	private GameObject btnScore;
	private GameObject btnAch;
	private GameObject btnScoreDroid;
	private GameObject btnSwarmDroid;
	private GameObject btnTwt;
	private GameObject btnFb;
	
	/// <summary>
	/// Lets Update run firstFrameSetup exactly once.
	/// </summary>
	private bool firstFrame=true;
	/// <summary>
	/// Whole fruits only. Halves are reached through each fruit's part1 and part2 lists.
	/// </summary>
	private List<FruitClass> fruits=new List<FruitClass>();
	private List<CoinClass> coins=new List<CoinClass>();
	private List<SplashFon> splashes=new List<SplashFon>();
	/// <summary>
	/// Round-robin index into splashes, so the oldest splash is reused first.
	/// </summary>
	private int nextSplash;
	
	/// <summary>
	/// Play time, in seconds, grows only while neither a menu nor the pause is up. Zen mode ends
	/// the game at 60.
	/// </summary>
	private float playTime;
	private float waveTimer;
	private float frenzyTimer;
	private float volleyTimer;
	
	/// <summary>
	/// The finger's previous sample in world units. checkSlices uses it for the swipe angle and as
	/// the spot to pay a combo.
	/// </summary>
	private bool fingerDown;
	private float fingerX;
	private float fingerY;
	/// <summary>
	/// Slices within one press, counting every type except the hamster. A press with three or more
	/// pays a combo on release.
	/// </summary>
	private int slicedInSwipe;
	
	// splash colour of each type: fruits 0-8, hamster, golden fruit, pineapple, money bag, surprise
	private Color[] splashColors={
		new Color(1,0,0), new Color(1,0.5f,0), new Color(1,0.9f,0), new Color(0.4f,0.8f,0), new Color(0.5f,0,0.6f),
		new Color(1,0.3f,0.4f), new Color(0.9f,0.9f,0.7f), new Color(0.6f,0.9f,0.2f), new Color(0.8f,0,0.2f),
		new Color(0.8f,0,0), new Color(1,0.8f,0), new Color(1,0.9f,0.3f), new Color(0.6f,0.4f,0.2f), new Color(1,1,1)
	};
	
	// ---------- START ---------- //
	void Start () {
		// Taken before anything else, because showAchievements calls into it.
		_ActivityObject=new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
		
		// Loads first so every later step works from saved values.
		loadGame();
		
		btnScore=GameObject.Find("BTN_score");
		btnAch=GameObject.Find("BTN_ach");
		btnScoreDroid=GameObject.Find("BTN_score_droid");
		btnSwarmDroid=GameObject.Find("BTN_swarm_droid");
		btnTwt=GameObject.Find("BTN_twt");
		btnFb=GameObject.Find("BTN_fb");
		
		// Each pair is shown only on its own platform. The share buttons stay hidden until a game
		// ends.
		showGKbuttons();
		showAndroidScore();
		hideTWbuttons();
		menuHelp1.SetActiveRecursively(false);
		menuHelp2.SetActiveRecursively(false);
		menuHelp3.SetActiveRecursively(false);
		hideBkgUp();
	}
	
	// ---------- SAVE / LOAD ---------- //
	public void saveGame(){
		// Each bool is stored as 0 or 1. Save writes all keys out together at the end.
		PlayerPrefs.SetInt("coins",scoreCoinsTotal);
		for(int i=0;i<8;i++) PlayerPrefs.SetInt("blade"+(i+1),openedBlades[i]?1:0);
		for(int i=0;i<4;i++) PlayerPrefs.SetInt("bkg"+(i+1),openedBkgs[i]?1:0);
		for(int i=0;i<3;i++) PlayerPrefs.SetInt("best"+i,bestScores[i]);
		PlayerPrefs.SetInt("activeBlade",activeBlade);
		PlayerPrefs.SetInt("activeBkg",activeBkg);
		PlayerPrefs.SetInt("adEnabled",adEnabled?1:0);
		PlayerPrefs.SetInt("additionalLife",additionalLife?1:0);
		PlayerPrefs.SetInt("firstRun",firstRun?1:0);
		PlayerPrefs.SetInt("twitterAllowed",twitterAllowed?1:0);
		PlayerPrefs.SetInt("fbAllowed",fbAllowed?1:0);
		PlayerPrefs.Save();
	}
	
	private void loadGame(){
		// A missing key falls back to its default: blade 1, background 1, ads on, first run, and
		// both share rewards allowed.
		scoreCoinsTotal=PlayerPrefs.GetInt("coins",0);
		// blade 1 and background 1 are always owned
		for(int i=0;i<8;i++) openedBlades[i]=i==0 || PlayerPrefs.GetInt("blade"+(i+1),0)==1;
		for(int i=0;i<4;i++) openedBkgs[i]=i==0 || PlayerPrefs.GetInt("bkg"+(i+1),0)==1;
		for(int i=0;i<3;i++) bestScores[i]=PlayerPrefs.GetInt("best"+i,0);
		// Blade and background numbers are 1-based, matching the BTN_shop_blades_N and
		// BTN_shop_bkg_N button names.
		activeBlade=PlayerPrefs.GetInt("activeBlade",1);
		activeBkg=PlayerPrefs.GetInt("activeBkg",1);
		adEnabled=PlayerPrefs.GetInt("adEnabled",1)==1;
		additionalLife=PlayerPrefs.GetInt("additionalLife",0)==1;
		firstRun=PlayerPrefs.GetInt("firstRun",1)==1;
		twitterAllowed=PlayerPrefs.GetInt("twitterAllowed",1)==1;
		fbAllowed=PlayerPrefs.GetInt("fbAllowed",1)==1;
	}
	
	// ---------- FIRST FRAME ---------- //
	// Once every script's Start has run: the loaded state shown through the shop's own buttons, and
	// the pools of fruits, coins and splashes gathered.
	private void firstFrameSetup(){
		// Starts at 2 because item 1 is owned from the start and has no padlock to open.
		for(int i=2;i<=8;i++){
			if(openedBlades[i-1]) GameObject.Find("BTN_shop_blades_"+i).GetComponent<ButtonsClass>().openBuyedItem();
		}
		for(int i=2;i<=4;i++){
			if(openedBkgs[i-1]) GameObject.Find("BTN_shop_bkg_"+i).GetComponent<ButtonsClass>().openBuyedItem();
		}
		// Replays a tap on the saved blade and background so the buttons' own code applies the
		// choice.
		GameObject.Find("BTN_shop_blades_"+activeBlade).GetComponent<ButtonsClass>().OnMouseUp();
		GameObject.Find("BTN_shop_bkg_"+activeBkg).GetComponent<ButtonsClass>().OnMouseUp();
		if(additionalLife) GameObject.Find("BTN_buy_addlife").GetComponent<ButtonsClass>().buyAddLife();
		if(!adEnabled) GameObject.Find("BTN_buy_noads").GetComponent<ButtonsClass>().buyNoAds();
		// At 800x480 this passes 48*800/480 = 80.
		GuiMgr.setLeftRightGui(48f*Screen.width/Screen.height);
		
		// FindObjectsOfType returns only components on active objects, so any pool object inactive
		// at this moment stays out of the lists for good.
		foreach(Object o in FindObjectsOfType(typeof(FruitClass))){
			if(((FruitClass)o).part==1) fruits.Add((FruitClass)o);
		}
		foreach(Object o in FindObjectsOfType(typeof(CoinClass))) coins.Add((CoinClass)o);
		foreach(Object o in FindObjectsOfType(typeof(SplashFon))) splashes.Add((SplashFon)o);
	}
	
	// ---------- START GAME ---------- //
	public void startGame(){
		// Coins and score reset here, while the wallet keeps its total.
		scoreFruits=0;
		scoreCoins=0;
		GuiMgr.updateGUI();
		GuiMgr.showGUI();
		menuMode=false;
		gamePaused=false;
		
		playTime=0;
		// The first wave comes no earlier than one second in. Because launchMode is 4, it also
		// waits for any fruit still falling.
		waveTimer=1;
		frenzyTimer=0;
		slicedInSwipe=0;
		// fruits still falling from the last game are free; the waves start once they have landed
		launchMode=4;
		
		// Both menus slide back up to y 600 over 0.25 s.
		HOTween.To(GameObject.Find("menu_modes").transform,0.25f,"position",new Vector3(0,600,0));
		HOTween.To(GameObject.Find("menu_gameover").transform,0.25f,"position",new Vector3(0,600,0));
		
		// firstRun is not cleared here, so the help screen comes back each game until other code
		// clears it.
		if(firstRun){
			menuHelp1.SetActiveRecursively(true);
			menuHelp1.transform.position=new Vector3(0,0,0);
			gamePaused=true;
		}else{
			addMobclixBanner();
		}
	}
	
	// ---------- GAME OVER ---------- //
	public void showGameOver(){
		menuMode=true;
		GuiMgr.hideGUI();
		
		// The game's coins go into the wallet before saving, so the total survives a restart.
		scoreCoinsTotal+=scoreCoins;
		// The score must be strictly higher. A tie is not a new best, and neither is a score of 0
		// against the default of 0.
		bool newBest=scoreFruits>bestScores[modeIndex()];
		if(newBest) bestScores[modeIndex()]=scoreFruits;
		saveGame();
		
		GameObject menu=GameObject.Find("menu_gameover");
		// The menu is placed below the screen and slides up to the centre over 0.25 s.
		menu.transform.position=new Vector3(0,-600,0);
		HOTween.To(menu.transform,0.25f,"position",new Vector3(0,0,0));
		GameObject.Find("text_score").GetComponent<TextMesh>().text="SCORE: "+scoreFruits;
		GameObject.Find("text_money_total").GetComponent<TextMesh>().text="TOTAL COINS: "+scoreCoinsTotal;
		
		showTWbuttons();
		showGKbuttons();
		showAndroidScore();
		
		GuiMgr.hideLocalBanner();
		bannerVisible=false;
		StoreMgr.chartboostShowAd();
		
		// A signed-in player's best is submitted at once. Otherwise the submit prompt slides in
		// over the dark background.
		if(newBest){
			if(Swarm.isLoggedIn()){
				SwarmLeaderboard.submitScore(leaderboardId(),scoreFruits);
			}else{
				GameObject.Find("dark_bkg").transform.position=new Vector3(0,0,-180);
				GameObject alert=GameObject.Find("allert_submit_score");
				alert.transform.position=new Vector3(0,-600,0);
				HOTween.To(alert.transform,0.25f,"position",new Vector3(0,0,0));
			}
		}
	}
	
	private int modeIndex(){
		// Rage is checked first, so it wins if both flags are set. The result is 0 for classic, 1
		// for rage and 2 for zen.
		if(rage_mode) return 1;
		if(zen_mode) return 2;
		return 0;
	}
	
	private int leaderboardId(){
		// One leaderboard per mode, in modeIndex order.
		int[] ids={7825,9622,9620};
		return ids[modeIndex()];
	}
	
	// ---------- SCORE / SHARE BUTTONS ---------- //
	public void hideGKbuttons(){
		btnScore.SetActiveRecursively(false);
		btnAch.SetActiveRecursively(false);
	}
	public void showGKbuttons(){
		// On any other platform both buttons are turned off.
		btnScore.SetActiveRecursively(Application.platform==RuntimePlatform.IPhonePlayer);
		btnAch.SetActiveRecursively(Application.platform==RuntimePlatform.IPhonePlayer);
	}
	public void hideAndroidScore(){
		btnScoreDroid.SetActiveRecursively(false);
		btnSwarmDroid.SetActiveRecursively(false);
	}
	public void showAndroidScore(){
		btnScoreDroid.SetActiveRecursively(Application.platform==RuntimePlatform.Android);
		btnSwarmDroid.SetActiveRecursively(Application.platform==RuntimePlatform.Android);
	}
	public void hideTWbuttons(){
		btnTwt.SetActiveRecursively(false);
		btnFb.SetActiveRecursively(false);
	}
	public void showTWbuttons(){
		btnTwt.SetActiveRecursively(true);
		btnFb.SetActiveRecursively(true);
		// the +100 badges stay only while that reward is still to be had
		twitter100.SetActiveRecursively(twitterAllowed);
		fb100.SetActiveRecursively(fbAllowed);
	}
	
	// ---------- SHOP ---------- //
	public void showBkgUp(){
		bkg_up.transform.position=new Vector3(0,0,0);
	}
	public void hideBkgUp(){
		bkg_up.transform.position=new Vector3(0,600,0);
	}
	
	public void showBlade(float angle){
		blade_blue.SetActiveRecursively(true);
		blade_blue.transform.eulerAngles=new Vector3(0,0,angle);
	}
	
	public void setBladesNoParticles(){
		setBladeParticles(null);
	}
	public void setBladeBubbles(){
		setBladeParticles(blade_bubbles);
	}
	public void setBladesStars(){
		setBladeParticles(blade_stars);
	}
	public void setBladesFire(){
		setBladeParticles(blade_fire);
	}
	private void setBladeParticles(GameObject effect){
		// At most one effect is left active, and passing null turns all three off.
		blade_bubbles.SetActiveRecursively(effect==blade_bubbles);
		blade_stars.SetActiveRecursively(effect==blade_stars);
		blade_fire.SetActiveRecursively(effect==blade_fire);
	}
	
	// ---------- SOUNDS ---------- //
	public void playBonusSound(){
		audio.PlayOneShot(sound_bonus);
	}
	public void playFolSound(){
		audio.PlayOneShot(sound_fol);
	}
	
	// ---------- SERVICES ---------- //
	public bool isPad(){
		// Below 1.4 counts as a pad, so 4:3 (1.33) qualifies while 800x480 (1.67) does not.
		return (float)Screen.width/Screen.height<1.4f;
	}
	
	public void addMobclixBanner(){
		// Nothing happens with ads turned off. bannerVisible is set for either kind of banner.
		if(adEnabled){
			if(adCreated){
				StoreMgr.showAdMobAd();
			}else{
				GuiMgr.showLocalBaner();
			}
			bannerVisible=true;
		}
	}
	
	public void showLeaderboard(){
		StoreMgr.showLeaderboad();
	}
	public void showAchievements(){
		_ActivityObject.Call("showAchievements");
	}
	
	// ---------- SWARM FOLLOW-UP ---------- //
	// The action that asked for the sign-in is done once it has gone through.
	private void swarmFollowUp(){
		// Waits quietly until sign-in has gone through.
		if(swarmLoginTipe==0 || !Swarm.isLoggedIn()) return;
		int tipe=swarmLoginTipe;
		// Cleared before acting, so each request runs only once.
		swarmLoginTipe=0;
		// Submits the stored best for the current mode, not the last score.
		if(tipe==1) SwarmLeaderboard.submitScore(leaderboardId(),bestScores[modeIndex()]);
		if(tipe==2) StoreMgr.buy5000coins();
		if(tipe==3) SwarmLeaderboard.showLeaderboard(leaderboardId());
		if(tipe==4) Swarm.showDashboard();
	}
	
	// ---------- UPDATE GAME LOOP ---------- //
	void Update () {
		if(firstFrame){
			firstFrame=false;
			// Deferred to the first Update so that every other script's Start has already run.
			firstFrameSetup();
		}
		// Runs while in menus too, so a sign-in started from a menu gets its follow-up.
		swarmFollowUp();
		if(menuMode || gamePaused) return;
		
		playTime+=Time.deltaTime;
		if(zen_mode && playTime>=60){
			showGameOver();
			return;
		}
		checkSlices();
		// menuMode is checked again because calls made during checkSlices can end the game within
		// this frame.
		if(!menuMode) launchFruits();
	}
	
	// ---------- LAUNCHING ---------- //
	private void launchFruits(){
		// During a frenzy, regular waves and their timer stop. A pair of plain fruits goes up from
		// both sides about every 0.25 s, starting at once because sliceFruit sets volleyTimer to
		// 0.
		if(frenzyTimer>0){
			frenzyTimer-=Time.deltaTime;
			volleyTimer-=Time.deltaTime;
			if(volleyTimer<=0){
				volleyTimer=0.25f;
				launchCrazy(-250);
				launchCrazy(250);
			}
			return;
		}
		waveTimer-=Time.deltaTime;
		if(waveTimer>0) return;
		// after a frenzy, the next wave waits until its fruits have landed
		if(launchMode==4 && !zen_mode && fruits.Exists(f=>f.inUse)) return;
		
		// The interval shrinks with score, floored at 0.6 s. Worked: a score of 50 gives 1.0 s,
		// and 90 or more gives 0.6 s. Rage halves it.
		float interval=1.5f-scoreFruits*0.01f;
		if(interval<0.6f) interval=0.6f;
		waveTimer=rage_mode ? interval*0.5f : interval;
		// Random.value is below 1, so the count runs from 1 to the cap. A score of 0 gives 1-3
		// fruits, and 75 or more gives 1-6 (the cap is 3 + score/25, at most 6).
		int count=1+(int)(Random.value*Mathf.Min(6,3+scoreFruits/25));
		
		// Zen never gets specials. Otherwise the hamster comes 30% of the time in rage and 15% in
		// classic. Failing that, a fresh roll gives a 15% chance of one of types 10-13, picked
		// evenly.
		int special=-1;
		if(!zen_mode){
			if(Random.value<(rage_mode ? 0.3f : 0.15f)){
				special=9;
			}else if(Random.value<0.15f){
				special=10+(int)(Random.value*4);
			}
		}
		
		// 1 scattered, 2 crazy from random points, 3 a row, 4 no miss costs a life
		if(zen_mode) launchMode=4;
		else if(rage_mode) launchMode=2;
		else if(count>2 && Random.value<0.3f) launchMode=3;
		else launchMode=1;
		
		for(int i=0;i<count;i++){
			// The special, if any, replaces the first fruit only. If no fruit of a type is free
			// that slot is skipped, so a wave can come out smaller.
			FruitClass f=freeFruit(i==0 && special>=0 ? special : (int)(Random.value*9));
			if(!f) continue;
			if(launchMode==2){
				f.launchFruitCrazy(Random.value*500-250);
			}else if(launchMode==3){
				// The row spreads evenly across -200 to 200. Mode 3 needs count > 2, so the
				// divisor is never 0. Worked: a count of 3 gives -200, 0 and 200.
				f.launchFruit(-200+400f*i/(count-1));
			}else{
				f.launchFruit();
			}
		}
		audio.PlayOneShot(sound_launch);
	}
	
	private void launchCrazy(float fX){
		FruitClass f=freeFruit((int)(Random.value*9));
		if(f) f.launchFruitCrazy(fX);
	}
	
	private FruitClass freeFruit(int type){
		// The first free fruit of that type in pool order, or null when all are in flight.
		return fruits.Find(f=>f.type==type && !f.inUse);
	}
	
	// ---------- SLICING ---------- //
	private void checkSlices(){
		if(!Input.GetMouseButton(0)){
			// Releasing after three or more slices pays one coin per slice at the last finger
			// spot.
			if(fingerDown && slicedInSwipe>=3){
				GuiMgr.showComboCombo(fingerX,fingerY,slicedInSwipe);
				addCoins(slicedInSwipe,fingerX,fingerY);
				GuiMgr.updateGUI();
			}
			fingerDown=false;
			slicedInSwipe=0;
			return;
		}
		
		// the screen is 480 units high, centred on 0
		float x=(Input.mousePosition.x-Screen.width*0.5f)*480/Screen.height;
		float y=(Input.mousePosition.y-Screen.height*0.5f)*480/Screen.height;
		// The angle in radians from the previous sample to this one. It is 0 on the first frame of
		// a press.
		float angle=fingerDown ? Mathf.Atan2(y-fingerY,x-fingerX) : 0;
		fingerDown=true;
		fingerX=x;
		fingerY=y;
		
		cubeTrail.transform.position=new Vector3(x,y,cubeTrail.transform.position.z);
		blade_bubbles.transform.position=new Vector3(x,y,blade_bubbles.transform.position.z);
		blade_stars.transform.position=new Vector3(x,y,blade_stars.transform.position.z);
		blade_fire.transform.position=new Vector3(x,y,blade_fire.transform.position.z);
		
		// The screen's ratio over 4:3, which is 1.25 at 800x480. It is passed to each fruit's hit
		// test.
		float aspectRatio=(float)Screen.width/Screen.height/(4f/3);
		foreach(FruitClass f in fruits){
			// Stops at once if a slice has ended the game.
			if(menuMode) return;
			if(f.inUse && f.canBeSliced && f.checkHit(x,y,aspectRatio)) sliceFruit(f,angle);
		}
	}
	
	private void sliceFruit(FruitClass f, float angle){
		// The halves fly off at right angles to the swipe, one to each side. A side with no free
		// half is skipped.
		FruitClass half=f.part1.Find(h=>!h.inUse);
		if(half) half.launchPart(f.lastX,f.lastY,angle+Mathf.PI/2,f.scaleMod);
		half=f.part2.Find(h=>!h.inUse);
		if(half) half.launchPart(f.lastX,f.lastY,angle-Mathf.PI/2,f.scaleMod);
		
		// A splash in the sliced fruit's type colour, taken round-robin from the pool.
		splashes[nextSplash].addSplash(f.lastX,f.lastY,angle,splashColors[f.type]);
		nextSplash=(nextSplash+1)%splashes.Count;
		audio.PlayOneShot(Random.value>0.5f ? sound_slash : sound_slash2);
		
		// The hamster neither scores nor counts toward a combo, and it returns before updateGUI.
		if(f.type==9){
			GuiMgr.showRedXhamster(f.lastX,f.lastY);
			GuiMgr.addFoll();
			playFolSound();
			return;
		}
		slicedInSwipe++;
		// Types 0-11 add a point. The money bag (12) and the surprise (13) do not.
		if(f.type<=11){
			scoreFruits++;
			GuiMgr.rotateKiwi();
		}
		if(f.type==10){
			GuiMgr.showComboGold(f.lastX,f.lastY);
			addCoins(10,f.lastX,f.lastY);
		}
		if(f.type==11){
			GuiMgr.showComboCrazy(f.lastX,f.lastY);
			// Three seconds of frenzy with the first volley at once. launchMode 4 makes the
			// following wave wait until the frenzy's fruits have landed.
			frenzyTimer=3;
			volleyTimer=0;
			launchMode=4;
		}
		if(f.type==12){
			GuiMgr.showComboMoney(f.lastX,f.lastY);
			addCoins(25,f.lastX,f.lastY);
		}
		if(f.type==13){
			GuiMgr.showSurprise(f.lastX,f.lastY);
			GuiMgr.restoreFoll();
		}
		GuiMgr.updateGUI();
	}
	
	private void addCoins(int count, float x, float y){
		// The score takes the full amount even when fewer coin objects are free. Worked: a money
		// bag adds 25, and up to 25 of the 40 pooled coins fly.
		scoreCoins+=count;
		int burst=count;
		foreach(CoinClass c in coins){
			if(burst>0 && !c.inUse){
				c.launchCoin(x,y);
				burst--;
			}
		}
		GuiMgr.rotateCoin();
	}
}
