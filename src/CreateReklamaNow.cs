/*
 * Loads an AdMob interstitial under a name built from the shared MySingletonClass counter, tries
 * again every 10 seconds until loaded is set, and shows the ad from ShowReklama once the load
 * event fires or a late request has waited 6 seconds.
 */
using UnityEngine;
using com.microeyes.admob;
using UnityEngine.UI;
[ExecuteInEditMode]
public class CreateReklamaNow : MonoBehaviour
{
	private InterstitialAd l_interAd = null;
	private string CPAPPUB = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
	private string name = "Rekl";
	float count;
	float countToStart = 0;
	private bool loaded = false;
	float count_begin;
	bool count_begin_bool;

	public void Start ()
	{
		MySingletonClass.Instance.count++;
		// The second instance, for example, uses the name Rekl2.
		name = name + MySingletonClass.Instance.count;

		CreateReklama ();
	}
	void Update ()
	{
		count += Time.deltaTime;
		countToStart += Time.deltaTime;
		if (count_begin_bool)
		{
			count_begin += Time.deltaTime;
		}
		// loaded is forced true 6 seconds after a request from ShowReklama, whether or not the
		// load event came.
		if (count_begin > 6)
		{
			loaded = true;
		}

		if (count > 10 & loaded == false)
		{
			count = 0;
			CreateReklama ();
		}
	}
	public void CreateReklama ()
	{
		l_interAd = AdmobManager.PrepareInterstitialAd (name);
		l_interAd.AdUnitId = CPAPPUB;
		l_interAd.Create (); // create adv base manually
		l_interAd = AdmobManager.Get<InterstitialAd> (name);
		l_interAd.Load ();
		l_interAd.OnAdLoaded += MyCustom_OnAdLoadedEvent;
	}
	public void ShowReklama ()
	{
		if (loaded == true)
		{   
			l_interAd = AdmobManager.Get<InterstitialAd> (name);
			l_interAd.Show ();

		} else
		{
			// A request made before loading finishes only starts a new load during the first 5
			// seconds.
			if (countToStart < 5f)
			{
				count_begin_bool = true;
				CreateReklama ();
			}
		}
	}
	public void MyCustom_OnAdLoadedEvent (string a_id)
	{
		loaded = true;
	}

}
