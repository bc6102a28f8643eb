/*
 * Runs one pooled coin. Start hides it below the screen at a random depth. launchCoin shows it at
 * a point with a random velocity. Update then moves it under drag and gravity until it drops past
 * y -310, when it hides and frees itself.
 */
using UnityEngine;

public class CoinClass : MonoBehaviour {
	
	public bool inUse;
	private float speedX=2;
	private float speedY=6;
	private float gravity=-0.3f;
	private float posZ;
	private float rotX;
	private float rotY;
	private float myDelta;
	
	void Start () {
		renderer.enabled=false;
		posZ=1000 + Random.value*3000;
		transform.position=new Vector3(0, -300,posZ);
		rotX=Random.value*4;
		rotY=Random.value*4;
	}
	
	public void launchCoin(float lX, float lY){
		transform.position=new Vector3(lX, lY,posZ);
		speedX=Random.value*16-8;
		speedY=Random.value*16-5;
		inUse=true;
		renderer.enabled=true;
	}
	
	void Update () {
		if(inUse){
			// This scales motion to 60 fps. At 60 fps myDelta is 1 and at 30 fps it is 2, so fall
			// speed stays steady in real time.
			myDelta=Time.deltaTime*60;
			
			speedX*=0.99f;
			speedY+=gravity*myDelta;
			
			transform.Translate(speedX*myDelta,speedY*myDelta,0,Space.World);
			
			transform.Rotate(rotX,rotY,9);
				
			if(transform.position.y<=-310){
				inUse=false;
				renderer.enabled=false;
			}
		}
	}
}
