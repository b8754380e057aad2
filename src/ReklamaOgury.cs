/*
 * Initializes the WPresage ad service and requests an interstitial, passing a WHandlerImpl whose
 * callbacks record the outcome as text in str, which its OnGUI draws in a full-screen box.
 */
using UnityEngine;

public class ReklamaOgury : MonoBehaviour {

	// Use this for initialization
	void Start () {
		WPresage.Initialize();
		WHandlerImpl handler = new WHandlerImpl ();
		WPresage.AdToServe("interstitial", handler);

		
	}

	// Update is called once per frame
	void Update () {
	
	}
}

public class WHandlerImpl: WPresage.IADHandler {
	public GUIStyle style;
	public string str = "fsdfsd";
	void OnGUI() {
		GUI.Box(new Rect(0, 0, Screen.width, Screen.height), str, style);
	}

	void Start(){str="!";}

	public void OnAdNotFound() {
		str = "onAdNotFound";
	}

	public void OnAdFound() {
		str = "onAdFound";
	}

	public void OnAdClosed() {
		str = "onAdClosed";
	}
}
