/*
 * Drives the in-game HUD. It shows the fruit score and coin count, slides the HUD groups, places
 * combo pop-ups, and tracks misses as numbered x markers up to game over. It also picks a banner
 * for the device. It registers itself on the MainLogic on the same object, so fruit can reach it
 * through GameMgr. Start finds many scene objects by name, so they must exist when it runs. Update
 * spins the HUD coin or kiwi icon through one full turn after rotateCoin or rotateKiwi sets its
 * counter to 0. A negative counter means idle.
 */
using UnityEngine;

using Holoville.HOTween;
using Holoville.HOTween.Core;

public class GuiManager : MonoBehaviour {
	
	private MainLogic GameMgr;
	
	public TextMesh gui_score;
	public TextMesh gui_coins;
	private Vector3 coinRotStart;
	private Vector3 kiwiRotStart;
	private float coinRot=-1.0f;
	private float kiwiRot=-1.0f;
	private float temp=-1.0f;
	private GameObject hudCoin;
	private GameObject hudKiwi;
	private GameObject hud_left;
	private GameObject hud_right;
	
	private combosClass comboGold;
	private combosClass comboMoney;
	private combosClass comboCombo;
	private combosClass comboRedX;
	private combosClass comboRedXhamster;
	private combosClass comboPineapple;
	private combosClass comboSurprise;
	
	/// <summary>
	/// Miss counter. Marker x1 is treated as already used, so play starts at 1, or at 0 when
	/// additionalLife is set.
	/// </summary>
	public int folls=1;
	
	public int shopHolderPosX;
	
	public TextMesh combosText;
	public GameObject btn_pause;
	
	public Material matBanner_iPhone;
	public Material matBanner_iPad;
	public GameObject banner;
	
	// ---------- START ---------- //
	void Start () {
		GameMgr=gameObject.GetComponent<MainLogic>();
		GameMgr.GuiMgr=this;
		
		gui_score.text=""+GameMgr.scoreFruits;
		gui_coins.text=""+GameMgr.scoreCoins;
		
		hudCoin=GameObject.Find("HUD_left/hud_coin");
		hudKiwi=GameObject.Find("HUD_left/hud_kiwi");
		
		coinRotStart=hudCoin.transform.rotation.eulerAngles;
		kiwiRotStart=hudKiwi.transform.rotation.eulerAngles;
		
		comboGold=GameObject.Find("comboGoldenFruit").GetComponent<combosClass>();
		comboMoney=GameObject.Find("comboMoneyBag").GetComponent<combosClass>();
		comboCombo=GameObject.Find("comboCombo").GetComponent<combosClass>();
		comboRedX=GameObject.Find("comboRedX").GetComponent<combosClass>();
		comboRedXhamster=GameObject.Find("comboRedXhamster").GetComponent<combosClass>();
		comboPineapple=GameObject.Find("comboPineapple").GetComponent<combosClass>();
		comboSurprise=GameObject.Find("comboSurprise").GetComponent<combosClass>();
		
		btn_pause=GameObject.Find("BTN_pause");
		
		hud_left=GameObject.Find("HUD_left");
		hud_right=GameObject.Find("HUD_right");
		// Both HUD groups stay hidden until showGUI is called.
		hud_left.SetActiveRecursively(false);
		hud_right.SetActiveRecursively(false);
		
		// The left arrow button is drawn half grey at 30% alpha.
		GameObject.Find("BTN_arrow_left").renderer.material.color=new Color(0.5f,0.5f,0.5f,0.3f);
		
		initLocalBanner ();
	}
	
	// ---------- SET LEFT RIGHT GUI SIDES ---------- //
	public void setLeftRightGui(float screenX){
		// The HUD only spreads out on screens wider than 64 units. For screenX 80, sX = 16 × 0.5 ×
		// 10 = 80, so the left group goes to x -75 and the right to x 75.
		if(screenX>64){
			float sX=(screenX - 64)*0.5f*10;
			hud_left.transform.position=new Vector3(-sX+5,0,0);
			hud_right.transform.position=new Vector3(sX-5,0,0);
		}
	}
	
	// ---------- SHOW GUI ---------- //
	public void showGUI(){
		hud_left.SetActiveRecursively(true);
		hud_right.SetActiveRecursively(true);
		
		if(GameMgr.additionalLife){
			// With an extra life the x1 marker is moved and the counter restarts at 0, so one more
			// miss is allowed.
			GameObject.Find("x1").transform.localPosition=new Vector3(61.4f, 207, 0);
			folls=0;
		}
	}
	
	// ---------- HIDE GUI ---------- //
	public void hideGUI(){
		hud_left.SetActiveRecursively(false);
		hud_right.SetActiveRecursively(false);
	}
	
	// ---------- HIDE GUI UP---------- //
	public void hideGUIup(){
		
		// Tweens the right group up to y 90 over 0.25 s, keeping its x and z. showGUIdown tweens
		// it back to y 0.
		HOTween.To(hud_right.transform,0.25f,"position", new Vector3(hud_right.transform.position.x, 90,hud_right.transform.position.z));
	}
	
	public void showGUIdown(){
		HOTween.To(hud_right.transform,0.25f,"position", new Vector3(hud_right.transform.position.x, 0,hud_right.transform.position.z));
	}
	
	// ---------- UPDATE GUI ---------- //
	public void updateGUI(){
		gui_score.text=""+GameMgr.scoreFruits;
		gui_coins.text=""+GameMgr.scoreCoins;
	}
	
	// ---------- ROTATE COIN ---------- //
	public void rotateCoin(){
		coinRot=0;
	}
	public void rotateKiwi(){
		kiwiRot=0;
	}
	
	// ---------- SHOW COMBO GOLDEN ---------- //
	public void showComboGold(float x, float y){
		// Pop-ups are clamped to x -170..170 and y -180..130. For example, (250, -200) becomes
		// (170, -180).
		if(x<-170) x=-170;
		if(x>170) x=170;
		
		if(y<-180) y=-180;
		if(y>130) y=130;
				
		comboGold.showCombo(x,y);
		
		GameMgr.playBonusSound();
	}
	
	// ---------- SHOW COMBO MONEYBAG ---------- //
	public void showComboMoney(float x, float y){
		if(x<-170) x=-170;
		if(x>170) x=170;
		
		if(y<-180) y=-180;
		if(y>130) y=130;
				
		comboMoney.showCombo(x,y);
	}
	// ---------- SHOW COMBO CRAZY ---------- //
	public void showComboCrazy(float x, float y){
		if(x<-170) x=-170;
		if(x>170) x=170;
		
		if(y<-180) y=-180;
		if(y>130) y=130;
				
		comboPineapple.showCombo(x,y);
	}
	public void showSurprise(float x, float y){
		if(x<-170) x=-170;
		if(x>170) x=170;
		
		if(y<-180) y=-180;
		if(y>130) y=130;
				
		comboSurprise.showCombo(x,y);
	}
	
	// ---------- SHOW COMBO COMBO ---------- //
	public void showComboCombo(float x, float y, int combos){
		if(x<-170) x=-170;
		if(x>170) x=170;
		
		if(y<-180) y=-180;
		if(y>130) y=130;
		
		combosText.text=""+combos+" FRUITS \n COMBO";
		comboCombo.showCombo(x,y);
		
		GameMgr.playBonusSound();
	}
	
	// ---------- SHOW COMBO RED X ---------- //
	public void showRedX(float x){
		// The red X is raised to y -160 while the banner shows, so it is not hidden behind the
		// banner.
		if(GameMgr.bannerVisible){
			comboRedX.showCombo(x,-160);
		}else{
			comboRedX.showCombo(x,-210);
		}
	}
	public void showRedXhamster(float x, float y){
		comboRedXhamster.showCombo(x,y);
	}
	
	// ---------- ADD FOLL ---------- //
	public void addFoll(){
		// Starting from 1, misses animate x2, x3 and x4, and the fourth miss reaches 5 and ends
		// the game. From 0, x1 to x4 animate first. At game over the counter is reset and markers
		// x1 to x5 are cleared.
		folls++;
		if(folls<5){
			GameObject.Find("x"+folls).GetComponent<xManager>().animate();
		}else{
			if(GameMgr.additionalLife){
				folls=0;
			}else{
				folls=1;
			}
			for(int i=1;i<6;i++){
				GameObject.Find("x"+i).GetComponent<xManager>().reset();
			}
			GameMgr.showGameOver();
		}
	}
	// ---------- RESTORE FOLL ---------- // 
	public void restoreFoll(){
		// The counter never drops below its start value of 1, or 0 with additionalLife. The marker
		// for the current count is cleared first, then the count drops by one.
		int temp=1;
		if(GameMgr.additionalLife){
			temp=0;
		}
		
		if(folls>temp){
			GameObject.Find("x"+folls).GetComponent<xManager>().reset();
			folls--;
		}
	}
	
	// ---------- UPDATE SHOP COINS ---------- //
	public void updateShopCoins(){
		GameObject.Find("shop_coins").GetComponent<TextMesh>().text=GameMgr.scoreCoinsTotal+" COINS";
		GameObject.Find("shop_coins").GetComponent<xManager>().animateNoMat();
	}
	
	// ---------- SWAP MENUS ---------- //
	public void swapMenus(GameObject GO1, GameObject GO2){
		// GO1 slides up to y 600 while GO2 jumps to y -600 and slides to the origin, both over
		// 0.25 s.
		HOTween.To(GO1.transform,0.25f,"position", new Vector3(0,600,0));
		GO2.transform.position=new Vector3(0,-600,0);
		HOTween.To(GO2.transform,0.25f,"position", new Vector3(0,0,0));
	}
	
	// ---------- INIT LOCAL BANNER ---------- //
	public void initLocalBanner(){
		if(GameMgr.isPad()){
			banner.renderer.material=matBanner_iPad;
		}else{
			banner.renderer.material=matBanner_iPhone;
		}
		// The banner starts inactive whichever material is chosen, until showLocalBaner is called.
		banner.active=false;
	}
	
	// ---------- SHOW LOCAL BANNER ---------- //
	public void showLocalBaner(){
		banner.active=true;
	}
	
	// ---------- HIDE LOCAL BANNER ---------- //
	public void hideLocalBanner(){
		banner.active=false;
	}
	
		// ---------- UPDATE GAME LOOP ---------- //
	void Update () {
		
		if(coinRot>=0){
			// The icon turns 18 degrees per 60 fps frame, so a full turn takes about 20 frames, or
			// one third of a second.
			coinRot+=18*Time.deltaTime*60;
			temp=coinRotStart.y+coinRot;
			// The angle wraps past 360 so the set Y angle stays within one turn.
			if(temp>360){
				temp-=360;
			}
			hudCoin.transform.eulerAngles=new Vector3(coinRotStart.x,temp,coinRotStart.z);
		}
		// This is checked after the increment, so the spin stops on the first frame the counter
		// reaches 360. The icon then snaps back to its exact start angles.
		if(coinRot>=360){
			coinRot=-1;
			hudCoin.transform.eulerAngles=coinRotStart;
		}
		
		if(kiwiRot>=0){
			kiwiRot+=18*Time.deltaTime*60;
			temp=kiwiRotStart.y+kiwiRot;
			if(temp>360){
				temp-=360;
			}
			hudKiwi.transform.eulerAngles=new Vector3(kiwiRotStart.x,temp,kiwiRotStart.z);
		}
		if(kiwiRot>=360){
			kiwiRot=-1;
			hudKiwi.transform.eulerAngles=kiwiRotStart;
		}
	}
}
