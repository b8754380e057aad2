/*
 * Each frame scrolls the material's texture sideways over time and reapplies the alpha and tiling
 * fields, so Inspector edits take effect live.
 */
using UnityEngine;

public class WaterMove : MonoBehaviour {

	public float speed = 0.7f;
	public float alpha = 0.5f;
	public float waveScale = 3;

	public void Update ()
	{
		var t = Time.time;
		var moveX = (t * this.speed * 0.15f);
		// Offset wraps at 10; at speed 0.7 it grows 0.105 per second, wrapping after about 95
		// seconds.
		if (moveX >= 10)
		{
			moveX = moveX % 10;
		}
		this.gameObject.renderer.material.mainTextureOffset = new Vector2(moveX, 0);
		Color color = this.gameObject.renderer.material.color;
		color.a = this.alpha;
		this.gameObject.renderer.material.color = color;
		this.gameObject.renderer.material.mainTextureScale = new Vector2(this.waveScale, this.waveScale);
	}
}
