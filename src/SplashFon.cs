/*
 * Pools one splash that waits parked and hidden until addSplash places it, tints all its vertices
 * and restarts a frame timer; Update then grows it for ten frames, fades it over frames 101 to
 * 150, and hides and re-parks it at frame 152.
 */
using UnityEngine;

public class SplashFon : MonoBehaviour {

	private float posZ;
	private Mesh mesh;
	private int verticesCount;
	private Color[] colors;
	private Color tColor;
	public int type;
	private Transform childObj;

	/// <summary>
	/// Starts past every threshold in Update, so nothing animates before the first addSplash.
	/// </summary>
	private int timer = 300;

	private float scaleMul = 1;
	
	void Start () {

		if (type == 2) {

			childObj = transform.FindChild("bkgSplash02_in");

		}

		// Gives each instance a final size factor between 1 and 1.5.
		scaleMul += Random.value*0.5f;

		if (type == 2) {

			childObj.renderer.enabled = false;

			mesh = childObj.GetComponent<MeshFilter>().mesh;

		} else {

			renderer.enabled = false;
			
			mesh = GetComponent<MeshFilter>().mesh;


		}
		
		verticesCount = mesh.vertices.Length;
	
		colors = new Color[verticesCount];

		posZ = 4900+(Random.value*90);

		transform.position = new Vector3 (0, -600, posZ);
		transform.Rotate(0, Random.value*360, 0);

	}

	public void addSplash (float posX, float posY, float rot, Color col) {

		if (type == 2) {

			childObj.renderer.enabled = true;

		} else {

			renderer.enabled = true;
		
		}
		
		transform.position = new Vector3 (posX, posY, posZ);
		// rot is in radians; for rot = π/2 the X angle is -90-90 = -180 degrees.
		transform.rotation = Quaternion.Euler(-(rot*180/Mathf.PI)-90, 90, 90);
		
		for(int i=0; i<verticesCount; i++)
		{
			
			colors[i] = col;
			
		}
		
		mesh.colors = colors;

		tColor = col;

		timer = 0;


	}

	void Update () {

		timer++;

		if (timer < 11) {

			transform.localScale = new Vector3 (timer*scaleMul, timer*scaleMul, timer*scaleMul);

		}
	
		if (timer > 100 && timer <= 150) {

			// Alpha drops 0.02 per frame: 0.98 at frame 101, 0 at frame 150.
			tColor.a = 1-((timer-100)*0.02f);
			
			for(int i=0; i<verticesCount; i++)
				
			{
				
				colors[i] = tColor;
				
			}
			
			mesh.colors = colors;
		
		}

		if (timer == 152) {

			if (type == 2) {

				childObj.renderer.enabled = false;

			} else {

				renderer.enabled = false;

			}

			transform.position = new Vector3 (0, -600, posZ);

		}

	}
}
