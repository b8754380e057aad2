/*
 * Sets per-layer cull distances on the Camera of this object once at start, from the "Grass" and
 * "Distance" values saved in PlayerPrefs. A missing key is written as 1 or 3. A saved Distance
 * outside 1 to 5 leaves the inspector values in place.
 */
using UnityEngine;

public class CamDist : MonoBehaviour {
	public float DistTrava = 20;
	public float DistTree = 40;
	public float DistZdania = 40;
	public float DistZabor = 30;
	private int Grass = 1;
	private int Distance = 3;
	// Use this for initialization
	void Start () {
		if(PlayerPrefs.HasKey("Grass"))
		{
			Grass = PlayerPrefs.GetInt ("Grass");
			if(Grass==1)
			{
				DistTrava=20;
			}else
			{
				// A tiny non-zero value rather than 0, because Unity treats 0 as "use the far clip
				// plane"; this way layer 8 is culled almost at once.
				DistTrava=0.0000000001f;
			}
		}else
		{
			PlayerPrefs.SetInt ("Grass",1);
		}

		if(PlayerPrefs.HasKey("Distance"))
		{
			Distance = PlayerPrefs.GetInt ("Distance");
			if(Distance==1)
			{
				DistTree = 20;
				DistZdania = 20;
				DistZabor = 15;
			}else if(Distance==2)
			{
				DistTree = 35;
				DistZdania = 35;
				DistZabor = 25;
			}else if(Distance==3)
			{
				DistTree = 40;
				DistZdania = 40;
				DistZabor = 30;
			}else if(Distance==4)
			{
				DistTree = 45;
				DistZdania = 45;
				DistZabor = 35;
			}
			else if(Distance==5)
			{
				DistTree = 45;
				DistZdania = 45;
				DistZabor = 45;
			}
		}else
		{
			PlayerPrefs.SetInt ("Distance",3);
			DistTree = 40;
			DistZdania = 40;
			DistZabor = 30;
		}

		// Unity expects one entry per layer, 32 in all; entries left at 0 fall back to the far
		// clip plane.
		float[] distances = new float[32];
		distances [8] = DistTrava;
		distances [9] = DistTree;
		distances [10] = DistZabor;
		distances [11] = DistZdania;
		gameObject.GetComponent<Camera>().layerCullDistances = distances;
	}

	// Update is called once per frame
	void Update () {
	}
}
