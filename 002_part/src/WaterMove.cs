using UnityEngine;

[System.Serializable]
public class WaterMove : MonoBehaviour {

	public float speed;
	public float alpha;
	public float waveScale;

	public WaterMove() 
	{
		this.speed = (float)0.7;
		this.alpha = (float)0.5;
		this.waveScale = 3;
	}

	public void Update ()
	{
		var t = Time.@time;
		// E.g. 10 s at speed 0.7 gives offset 1.05.
		var moveX = (t * this.speed * (float)0.15);
		if (moveX >= 10)
		{
			moveX = moveX % 10;
		}
		this.gameObject.renderer.material.mainTextureOffset = new Vector2(moveX, (float)0);
		var alpha2 = this.alpha;
		Color tempVar_color;
		// Color is a struct copy, so assigning it back is what applies the alpha.
		tempVar_color = this.gameObject.renderer.material.color;
		tempVar_color.a = alpha2;
		this.gameObject.renderer.material.color = tempVar_color;
		this.gameObject.renderer.material.mainTextureScale = new Vector2(this.waveScale, this.waveScale);
	}

	public void Main ()
	{
	}
}
