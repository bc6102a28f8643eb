/*
 * Runs one pooled fruit or fruit half on a thrown path. A launch method shows it with a position,
 * velocity, random spin and small size change. Update applies drag, gravity and spin, keeps the
 * optional glow under it, and enables slicing after a short delay. checkHit tests a pointer point
 * against a scaled radius, hides the fruit and stores lastX and lastY. A whole fruit that falls
 * off screen reports a miss to GameMgr. Start must run before any launch, because it stores the
 * base scale and posZ that launches reuse.
 */
using UnityEngine;
using System.Collections.Generic;

public class FruitClass : MonoBehaviour {
	
	public MainLogic GameMgr;
	
	public bool inUse;
	private float speedX=2;
	private float speedY=6;
	private float gravity=-0.3f;
	private float posZ;
	private float rotXdir;
	private float rotYdir;
	private float rotZdir;
	private float dx;
	private float dy;
	
	public float lastX;
	public float lastY;
	
	public int part;
	public int type;
	public List<FruitClass> part1;
	public List<FruitClass> part2;
	
	public bool canBeSliced;
	private int cbsCounter;
	
	public bool glowEnabled;
	private GameObject glow;
	private int glowZ=4800;
	
	public float scaleMod;
	private float scaleBaseX;
	private float scaleBaseY;
	private float scaleBaseZ;
	
	// ---------- START CLASS ---------- //
	void Start () {
		renderer.enabled=false;
		posZ=1000 + Random.value*3000;
		transform.position=new Vector3(0, -300,posZ);
		scaleBaseX=transform.localScale.x;
		scaleBaseY=transform.localScale.y;
		scaleBaseZ=transform.localScale.z;
		// scaleMod is added to each axis, not multiplied, so the size shifts between -0.15 and
		// +0.15 units from the base.
		scaleMod=Random.value*0.3f-0.15f;
		transform.localScale=new Vector3(scaleBaseX+scaleMod, scaleBaseY+scaleMod, scaleBaseZ+scaleMod);
		if(glowEnabled){
			// The glow starts parked far off screen at x -5000 and only follows the fruit while it
			// is in use.
			glow=Instantiate(Resources.Load("prefabApple_glow")) as GameObject;
			glow.transform.position=new Vector3(-5000, -500,glowZ);
		}
	}
	
	// ---------- INIT A NEW FRUIT ---------- //
	public void launchFruit(){
		inUse=true;
		renderer.enabled=true;
		
		canBeSliced=false;
		cbsCounter=0;
		
		resetPosition();
		resetRotation();
		scaleMod=Random.value*0.3f-0.15f;
		transform.localScale=new Vector3(scaleBaseX+scaleMod, scaleBaseY+scaleMod, scaleBaseZ+scaleMod);
	}
	public void launchFruit(float fX){
		inUse=true;
		renderer.enabled=true;
		
		canBeSliced=false;
		cbsCounter=0;
		
		transform.position=new Vector3(fX, -270 , posZ);
		
		speedY=12+5*Random.value;
		// Horizontal speed points back toward the centre. At x 200 it is -2 times a factor in
		// 0.5–1, so between -2 and -1.
		speedX=transform.position.x*-0.01f*(1-0.5f*Random.value);
		
		resetRotation();
		scaleMod=Random.value*0.3f-0.15f;
		transform.localScale=new Vector3(scaleBaseX+scaleMod, scaleBaseY+scaleMod, scaleBaseZ+scaleMod);
	}
	public void launchFruitCrazy(float fX){
		inUse=true;
		renderer.enabled=true;
		
		canBeSliced=false;
		cbsCounter=0;
		
		transform.position=new Vector3(fX, -270 , posZ);
		
		speedY=13+5*Random.value;
		// Here the factor is 0.03, three times the normal launch. At x 200 the speed is between -6
		// and -3.
		speedX=transform.position.x*-0.03f*(1-0.5f*Random.value);
		
		resetRotation();
		scaleMod=Random.value*0.3f-0.15f;
		transform.localScale=new Vector3(scaleBaseX+scaleMod, scaleBaseY+scaleMod, scaleBaseZ+scaleMod);
	}
	
	public void launchPart(float lX, float lY, float rot, float scaleM){
		transform.position=new Vector3(lX, lY, posZ);
		// rot is an angle in radians, and the half flies off at a fixed speed of 6 in that
		// direction.
		speedX=6*Mathf.Cos(rot);
		speedY=6*Mathf.Sin(rot);
		inUse=true;
		renderer.enabled=true;
		
		canBeSliced=false;
		cbsCounter=0;
		
		scaleMod=scaleM;
		transform.localScale=new Vector3(scaleBaseX+scaleMod, scaleBaseY+scaleMod, scaleBaseZ+scaleMod);
		
		resetRotation();
	}
	
	// ---------- HELPERS ---------- //
	private void resetPosition(){
		transform.position=new Vector3(500*Random.value-250, -270 , posZ);
		
		speedY=12+6*Random.value;
		// Type 9 gets one extra unit of upward speed.
		if(type==9) speedY+=1;
		speedX=transform.position.x*-0.01f*(1-0.5f*Random.value);
	}
	private void resetRotation(){
		// Types 9 and 12 always start in the same upright pose. All other fruit start at a random
		// orientation.
		if(type==9 || type==12){
			transform.rotation=Quaternion.Euler(-90, 180, 0);
		}else{
			transform.rotation=Quaternion.Euler((2*Random.value-1)*360, (2*Random.value-1)*360, (2*Random.value-1)*360);
		}
		rotXdir=2*Random.value-1;
		rotYdir=2*Random.value-1;
		rotZdir=2*Random.value-1;
	}
	
	// ---------- CHECK HITS ---------- //
	public bool checkHit(float mX, float mY, float aspectRatio){
		dx=mX-transform.position.x;
		dy=mY-transform.position.y;
		
		// A hit is counted when the squared distance is below the squared radius, 32 × scaled size
		// × aspectRatio. With base scale 1, scaleMod 0 and aspect 1 the radius is 32, so a point
		// 30 away hits and one 33 away misses.
		if(( dx*dx + dy*dy) < 32*(scaleBaseX+scaleMod)*(aspectRatio)*(32*(scaleBaseX+scaleMod)*(aspectRatio))){
			renderer.enabled=false;
			inUse=false;
			
			lastX=transform.position.x;
			lastY=transform.position.y;
			
			if(glowEnabled){
				// After a hit the glow is moved below the screen to y -500.
				glow.transform.position=new Vector3(0, -500,glowZ);
			}	
			
			return true;
		}
		return false;
	}
	
	// ---------- UPDATE GAME LOOP ---------- //
	void Update () {
		if(inUse && !GameMgr.gamePaused){
			if(inUse==true) {
				cbsCounter++;
				
				// The count is per frame, not per second, so slicing turns on at the 16th updated
				// frame. Paused frames are not counted.
				if(cbsCounter>15){
					canBeSliced=true;
				}
			}
			
			speedX*=0.99f;
			speedY+=gravity*Time.deltaTime*60;
			
			transform.Translate(speedX*Time.deltaTime*60,speedY*Time.deltaTime*60,0,Space.World);
			
			// This test parses as (type 9 and part 1) or type 12. Those spin slower on X and Z.
			if(type==9 && part==1 || type==12){
				transform.Rotate(0.2f*rotXdir,1*rotYdir,0.2f*rotZdir);
			}else{
				transform.Rotate(1*rotXdir,1*rotYdir,1*rotZdir);
			}
			
			if(glowEnabled){
				glow.transform.position=new Vector3(transform.position.x, transform.position.y,glowZ);
			}
			
			if(transform.position.y<=-310){
				inUse=false;
				renderer.enabled=false;
				// Only a whole fruit (part 1) of type below 9 counts as a miss. It is not counted
				// in menu mode or when launchMode is 4.
				if(part == 1 && !GameMgr.menuMode && type<9 && GameMgr.launchMode!=4){
					GameMgr.GuiMgr.showRedX(transform.position.x);
					GameMgr.GuiMgr.addFoll();
					GameMgr.playFolSound();
				}
				if(glowEnabled){
					glow.transform.position=new Vector3(-5000, -500,glowZ);
				}		
			}
		}
	}
}
