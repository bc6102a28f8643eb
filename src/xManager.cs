/*
 * Pops a marker in from zero to its base scale with an elastic curve over 24 frames and leaves it
 * there; animate and reset also swap its material to red or blue, while animateNoMat keeps the
 * current one.
 */
using UnityEngine;

public class xManager : MonoBehaviour {

	public Material materialBlue;
	public Material materialRed;

	/// <summary>
	/// 300 keeps Update idle until one of the animate methods resets it.
	/// </summary>
	private int timer = 300;

	private float temp;
	
	private float baseScale;

	private float a;
	private float p;
	private float s;
	private float _2PI;

	// Use this for initialization
	void Start () {
	
		baseScale = transform.localScale.x;
		
		// A marker authored at zero scale would otherwise never become visible, so 4.8 is used
		// instead.
		if (baseScale == 0) {
			
			baseScale = 4.8f;
			
		}
		
		a = 0;
		s = 0;
		
		_2PI = 2*Mathf.PI;

	}

	public void animate() {

		timer = 0;

		transform.localScale = new Vector3(0, 0, 0);

		renderer.material = materialRed;

	}

	public void animateNoMat() {

		timer = 0;
		
		transform.localScale = new Vector3(0, 0, 0);

	}

	public void reset() {

		renderer.material = materialBlue;

		timer = 0;
		
		transform.localScale = new Vector3(0, 0, 0);
		
	}

	float easeOut(float t, float b , float c, float d) {
		
		p = d*.3f;
		
		if(t == 0)
			return b;
		
		if ((t = t/d) == 1)
			return b+c;
		
		if ((a != 0) || ((c > 0) && (a < c)) || ((c < 0) && (a < -c))) {
			
			a = c;
			s = p/4;
			
		} else {
			
			s = p/_2PI * Mathf.Asin (c/a);
			
		}
		
		return a*Mathf.Pow(2,-10*t) * Mathf.Sin( (t*d-s)*(_2PI)/p ) + c + b;
	}

	// Update is called once per frame
	void Update () {
	
		timer++;
		
		if (timer <= 24) {
			
			temp = easeOut(timer, 0, baseScale, 24);
			
			transform.localScale = new Vector3(temp, temp, temp);
			
		}
		
	}

	
}
