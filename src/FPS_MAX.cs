/*
 * Asks Unity once, at start, to cap rendering at 60 frames per second.
 */
using UnityEngine;

public class FPS_MAX : MonoBehaviour {

	// ---------- START ---------- //
	void Start () {
		Application.targetFrameRate=60;
	}
	
	// ---------- UPDATE ---------- //
	void Update () {
	}
}
