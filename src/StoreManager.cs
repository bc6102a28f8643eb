/*
 * Bridges the game's MainLogic to native platform code and the Swarm store. Outgoing requests go
 * through GameMgr._ActivityObject.Call with a method name. Incoming string callbacks, where "YES"
 * means success, set flags on GameMgr, grant coins or unlockables, refresh shop visuals and save.
 * The buy methods purchase a Swarm listing when logged in and send a successful response to the
 * same purchased handlers the native callbacks use; otherwise they start Swarm initialisation.
 * Start must run before any callback, since every handler reads GameMgr.
 */
using UnityEngine;

public class StoreManager : MonoBehaviour {

	private MainLogic GameMgr;
	private GuiManager GuiMgr;

	void Start () {

		// Expects MainLogic on this same object and registers this store with it so other code can
		// reach it.
		GameMgr = gameObject.GetComponent<MainLogic>();
		GameMgr.StoreMgr = this;

		// GuiMgr is taken from the MainLogic on the object named GameManager and is used to
		// refresh the shop coin display after a coin purchase.
		GuiMgr = GameObject.Find("GameManager").GetComponent<MainLogic>().GuiMgr;
	
	}

	public void androidCallback(string message) {

		Debug.Log ("Android Callback: " + message);

	}

	public void androidBackPressed(string message) {

		// Checks run in priority order: shop back, then credits back, then resume when in play;
		// only in the main menu does back quit the application.
		if (GameMgr.inMenuShop) {

			GameObject.Find ("BTN_shop_back").GetComponent<ButtonsClass>().OnMouseUp();

		} else if (GameMgr.inMenuCredits) {

			GameObject.Find ("BTN_credits_back").GetComponent<ButtonsClass>().OnMouseUp();
			
		} else if (!GameMgr.menuMode) {

			GameObject.Find ("BTN_resume").GetComponent<ButtonsClass>().OnMouseUp();

		} else {

			// default back
			Application.Quit();

		}

	}

	public void androidOnPause(string message) {

		// Mutes both sound objects by volume only; androidOnResume sets both back to 1.
		GameObject.Find ("sound_menu").audio.volume = 0;
		GameObject.Find ("sound_game").audio.volume = 0;

	}

	public void androidOnResume(string message) {

		GameObject.Find ("sound_menu").audio.volume = 1;
		GameObject.Find ("sound_game").audio.volume = 1;
		
	}
	
	public void IniPricesCallback(string message) {

		Debug.Log ("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!"+message);

	}



	public void chartboostShowAd() {

		// Ads are requested only while adEnabled is set; purchasedNoAds clears it.
		if (GameMgr.adEnabled) {

			GameMgr._ActivityObject.Call ("chartboostShowAd");
		
		}

	}

	// Airpush Functions

	public void airpushShowWall() {

		GameMgr._ActivityObject.Call ("airpushShowWall");

	}

	public void airpushShowDialog() {

		GameMgr._ActivityObject.Call ("airpushShowDialog");

	}

	// Admob Functions

	public void requestAdMobAd() {

	}

	public void showAdMobAd() {
		
		GameMgr._ActivityObject.Call ("showAdMob");
		
	}
	
	public void hideAdMobAd() {
		
		GameMgr._ActivityObject.Call ("hideAdMob");
		
	}
	
	public void adMobNewRequest() {
		
		GameMgr._ActivityObject.Call ("adMobNewRequest");
		
	}

	public void adMobCallback(string message) {

		// Any reply other than "YES", including an empty one, marks the ad as not created.
		if (message == "YES") {

			// received ad succesfuly
			Debug.Log ("CALLBACK: ADMOB AD RECEIVED");
			GameMgr.adCreated = true;

		} else {

			// error receiving ad
			Debug.Log ("CALLBACK: ADMOB AD ERROR: "+message);

			GameMgr.adCreated = false;

		}

	}

	public void showInternetAllert() {

	}

	public void checkInternetConnection() {

	}

	public void checkInternetCallback(string message) {
		
		Debug.Log ("RECEIVE NETWORK CHECK CALLBACK: " + message);
		
		// Any other reply disables internet features, so this flag follows the latest check.
		if (message == "YES") {

			// enable comuication
			GameMgr.internetEnabled = true;


		} else {

			// disable comuication
			GameMgr.internetEnabled = false;
		
		}

	}
	

	public void twitterCheckCallback(string message) {
		
		Debug.Log ("RECEIVE TWITTER CHECK CALLBACK");
		Debug.Log ("CALLBACK MESSAGE: " + message);

		// Only ever sets the flag; a non-YES reply leaves an earlier value in place.
		if (message == "YES") {

			// enable twitter log
			GameMgr.twitterAllowed = true;
			
		}

	}

	public void twitterSend() {
		
		string urlstring = string.Empty;
	
		if (GameMgr.twitterAllowed) {

			urlstring = "I Sliced "+GameMgr.scoreFruits+" fruits in Fruit Slasher 3D!";
			
		} else {


			// fallback url sharing

			urlstring = "https://twitter.com/intent/tweet?text=I Sliced "+GameMgr.scoreFruits+" fruits in Fruit Slasher 3D! https://itunes.apple.com/app/fruit-slasher-3d/id594044311?mt=8";

		}

	}
	
	public void twitterSendCallback(string message) {
		
		Debug.Log ("RECEIVE TWITTER SEND CALLBACK");
		Debug.Log ("CALLBACK MESSAGE: " + message);
		
		// Requiring twitterAllowed and then clearing it makes the 100-coin reward a one-time grant
		// even if "YES" arrives again.
		if (message == "YES" && GameMgr.twitterAllowed) {
			
			GameMgr.twitterAllowed = false;
			
			GameObject.Find ("twitter100").SetActiveRecursively(false);
			
			GameMgr.scoreCoinsTotal += 100;
			GameObject.Find ("text_money_total").GetComponent<TextMesh>().text = "TOTAL COINS: "+GameMgr.scoreCoinsTotal;

		}
		
	}
	
	public void fbSend() {
		
		GameMgr._ActivityObject.Call ("fbSend");
	
	}

	public void showLeaderboad() {
		
		GameMgr._ActivityObject.Call ("showLeaderboard");

	}
	

	public void purchased5000coins(string message) {
		
		// Adds 5000 to the total, refreshes the shop display and saves, in that order, so the save
		// includes the new coins.
		if (message == "YES") {

			// add purchased coins
			GameMgr.scoreCoinsTotal += 5000;

			GuiMgr.updateShopCoins();

			GameMgr.saveGame();

		}

	}

	public void purchasedNoAds(string message) {

		Debug.Log ("purchasedNoAds received message: "+message);

		if (message == "YES") {

			// enable no ads
			GameMgr.adEnabled = false;

			// The buy button is moved to x = 7700 and the owned marker to local x 1929;
			// xManager.animateNoMat then pops the marker in from zero scale without changing its
			// material.
			GameObject buy_noads = GameObject.Find ("BTN_buy_noads");
			buy_noads.transform.position = new Vector3 (7700, buy_noads.transform.position.y, buy_noads.transform.position.z);

			GameObject owned_ads = GameObject.Find ("owned_ads");
			owned_ads.transform.localPosition = new Vector3 (1929, owned_ads.transform.position.y, owned_ads.transform.position.z);
			owned_ads.GetComponent<xManager>().animateNoMat();

			GameMgr.saveGame();
		
		}
	
	}
	
	public void purchasedAddLife(string message) {
		
		Debug.Log ("purchasedAddLife received message: "+message);
		
		if (message == "YES") {
			
			// enable additional life
			GameMgr.additionalLife = true;

			GameObject buy_addlife = GameObject.Find ("BTN_buy_addlife");
			buy_addlife.transform.position = new Vector3 (7700, buy_addlife.transform.position.y, buy_addlife.transform.position.z);
			
			GameObject owned_life = GameObject.Find ("owned_life");
			owned_life.transform.localPosition = new Vector3 (1929, owned_life.transform.position.y, owned_life.transform.position.z);
			owned_life.GetComponent<xManager>().animateNoMat();
			
			GameMgr.saveGame();
			
		}
		
	}
	
	public void buy5000coins() {
		
		// Without internet on iPhone, showInternetAllert is called, and the method still continues
		// to the Swarm step below.
		if (Application.platform == RuntimePlatform.IPhonePlayer && GameMgr.internetEnabled==false) {
					
			showInternetAllert();
			
		}

		if (Swarm.isLoggedIn()) {

			// Listing 951 is bought; a response of 1 counts as success and grants coins through
			// purchased5000coins, and any other response does nothing.
			SwarmStore.purchaseItemListing(951, (int responseData) => {

				if (responseData == 1) {

					purchased5000coins("YES");

				}
			
			});

		} else {
			
			Swarm.init (0, "YOUR_SWARM_APP_KEY");
			
			// Only the coin purchase sets swarmLoginTipe, here to 2, before Swarm initialises.
			GameMgr.swarmLoginTipe = 2;
			
		}

		Debug.Log ("Pressed: buy5000coins");
		
	}
	
	public void buyNoAds() {
		
		if (Application.platform == RuntimePlatform.IPhonePlayer && GameMgr.internetEnabled==false) {

			showInternetAllert();
			
		}
		
		if (Swarm.isLoggedIn()) {

			// Same flow with listing 953, ending in purchasedNoAds.
			SwarmStore.purchaseItemListing(953, (int responseData) => {
				
				if (responseData == 1) {
					
					purchasedNoAds ("YES");
					
				}
				
			});
			
			
		} else {
			
			Swarm.init (0, "YOUR_SWARM_APP_KEY");
			
		}

		Debug.Log ("Pressed: buyNoAds");
		
	}
	
	public void buyAddLife() {
		
		if (Application.platform == RuntimePlatform.IPhonePlayer && GameMgr.internetEnabled==false) {

			showInternetAllert();
			
		}
		
		if (Swarm.isLoggedIn()) {

			SwarmStore.purchaseItemListing(955, (int responseData) => {
				
				if (responseData == 1) {
					
					purchasedAddLife ("YES");
					
				}
				
			});


		} else {
			
			Swarm.init (0, "YOUR_SWARM_APP_KEY");
			
		}

		Debug.Log ("Pressed: buyAddLife");
		
	}
	
	public void restorePurchases () {
		
		GameMgr._ActivityObject.Call ("restorePurchases");
		
	}
	
	public void restorePurchasesCallback(string message) {
		
		Debug.Log ("Restore purchases callback received, message: "+message);
		
		if (message == "YES") {
			
			
		}
		
	}

}
