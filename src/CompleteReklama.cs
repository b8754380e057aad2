using UnityEngine;
using com.microeyes.admob;

[ExecuteInEditMode]
public class CompleteReklama : MonoBehaviour {
	InterstitialAd l_interAd;
	float count=0;
	float countToStart = 0;
	bool loaded = false;

	string CPAPPUB = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";
	string name = "Rekl";
	float count_begin = 0;
	bool count_begin_bool=false;

	void OnEnable(){
		Messenger.AddListener ("show ads", ShowReklama);
	}
	void OnDisable(){
		Messenger.RemoveListener ("show ads", ShowReklama);
	}

	public void Start () {
		CreateReklama();
	}

	void Update () {
		// If nothing has loaded, a fresh ad is requested every 10 seconds.
		count += Time.deltaTime;
		countToStart += Time.deltaTime;
		if(count_begin_bool){
			count_begin = count_begin + Time.deltaTime;
		}
		// After a show request in the first 5 seconds, loaded is forced true 6 seconds later, even
		// without a load callback, until an ad is shown.
		if(count_begin>6){
			loaded = true;
		}
		if(count>10 & loaded==false){
			count = 0;
			CreateReklama();
		}
	}

	public void CreateReklama(){
		MySingletonClass.Instance.count++;
		// The counter is appended to the accumulated name, so names grow, e.g. Rekl → Rekl1 →
		// Rekl12.
		name = name+ MySingletonClass.Instance.count;
		l_interAd = AdmobManager.PrepareInterstitialAd(name);
		l_interAd.AdUnitId = CPAPPUB; 
		l_interAd.Create();
		l_interAd = AdmobManager.Get<InterstitialAd>(name);
		l_interAd.Load();
		// The load handler is attached only after Load() is called.
		l_interAd.OnAdLoaded += MyCustom_OnAdLoadedEvent;
	}

	public void ShowReklama(){
		if(loaded == true){
			l_interAd = AdmobManager.Get<InterstitialAd>(name);
			l_interAd.Show ();
			// The shown ad is used up: the next one counts as loaded only once it reports so.
			loaded = false;
			count_begin_bool = false;
			count_begin = 0;
			CreateReklama();
		}else if(countToStart<5){
			count_begin_bool = true;
			CreateReklama();
		}
	}

	public void MyCustom_OnAdLoadedEvent(string a_id)
	{
		loaded = true;                     
	}

}
