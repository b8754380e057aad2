/*
 * Each frame copies the position and rotation of CarPoint onto this object when i is 0, or of
 * FPCPoint for any other i, so it follows whichever point is selected.
 */
using UnityEngine;

public class PontRainMove : MonoBehaviour {
	
	public Transform CarPoint;
	public Transform FPCPoint;
	public int i;
	
	// Update is called once per frame
	void Update () {
	

		if (i==0) {
				this.gameObject.transform.position=CarPoint.transform.position;
				this.gameObject.transform.rotation=CarPoint.transform.rotation;

				} else {
						this.gameObject.transform.position=FPCPoint.transform.position;
						this.gameObject.transform.rotation=FPCPoint.transform.rotation;
				}
	}
}
