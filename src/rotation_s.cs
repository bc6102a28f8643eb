using UnityEngine;

public class rotation_s : MonoBehaviour {

	public float rotSpeed;

	public int ttt;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// Spins rotSpeed degrees per frame and slides along world X against device tilt.
		gameObject.transform.Rotate(0,0, rotSpeed);

		transform.Translate(new Vector3(-Input.acceleration.y*2, 0, 0), Space.World);

	}
}
