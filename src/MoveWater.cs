/*
 * Scrolls the water texture diagonally and applies a uniform tiling scale every frame, driven by
 * the game clock and the public speed and waveScale settings.
 */
using UnityEngine;

public class MoveWater : MonoBehaviour
{
	public float speed = 0.7f;
	public float alpha = 0.5f;
	public float waveScale = 1.0f;
	
	void Start ()
	{
	}
	
	void Update ()
	{

		float time = Time.time;
		// PingPong bounces time*speed between 0 and 100, so the offset swings between 0 and 15; at
		// speed 0.7 and time 10 it gives 7 * 0.15 = 1.05.
		float ox = Mathf.PingPong (time * speed * 1.0f, 100) * 0.15f;
		gameObject.renderer.material.SetTextureOffset ("_MainTex", new Vector2 (ox, ox));
		gameObject.renderer.material.mainTextureScale = new Vector2 (waveScale, waveScale);
	}
}
