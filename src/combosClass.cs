/*
 * Shows a combo label at a point with an elastic pop-in to its original scale over 24 frames,
 * holds it, then shrinks it linearly to zero by frame 48.
 */
using UnityEngine;

public class combosClass : MonoBehaviour {
	
	private int timer = 300;
	
	private float temp;
	
	private float baseScale;
	
	private float a;
	private float p;
	private float s;
	private float _2PI;

	void Start () {
		
		renderer.enabled = false;
		
		baseScale = transform.localScale.x;
		
		a = 0;
		s = 0;
		
		_2PI = 2*Mathf.PI;

	}

	public void showCombo(float x, float y) {
		
		renderer.enabled = true;
		
		transform.position = new Vector3(x, y, 0);
		
		timer = 0;
		
	}
	
	float easeOut(float t, float b , float c, float d) {
		
		p = d*.3f;
		
		if(t == 0)
			return b;
		
		if ((t = t/d) == 1)
			return b+c;
		
		// With a positive c this branch always runs, setting a = c and s = p/4; for d = 24, p =
		// 7.2 and t = 12 the result is c·(1 + 0.5/32) ≈ 1.016c, a slight overshoot.
		if ((a != 0) || ((c > 0) && (a < c)) || ((c < 0) && (a < -c))) {
			
			a = c;
			s = p/4;
			
		} else {
			
			s = p/_2PI * Mathf.Asin (c/a);
			
		}
		
		return a*Mathf.Pow(2,-10*t) * Mathf.Sin( (t*d-s)*(_2PI)/p ) + c + b;
	}

	void Update () {
	
		timer++;
		
		if (timer <= 24) {
			
			temp = easeOut(timer, 0, baseScale, 24);
			
			transform.localScale = new Vector3(temp, temp, temp);
			
		}
		
		if (timer > 40 && timer <= 48) {
			
			// Scale falls by 0.125 per frame: 0.875 at frame 41 and 0 at frame 48, while the
			// renderer stays enabled.
			temp = 1 - ((timer-40)*0.125f);
			
			transform.localScale = new Vector3(temp*baseScale, temp*baseScale, temp*baseScale);
			
		}

	}
}
