// Stand-in for the AdMob plug-in (com.microeyes.admob). An ad service is not rebuilt: an
// interstitial reports loaded one frame after Load() and logs Show().
using System.Collections.Generic;
using UnityEngine.Hosting;

namespace com.microeyes.admob
{
	public delegate void Argument_One_ID_ONLY(string a_id);

	public class InterstitialAd
	{
		public string Id;
		public string AdUnitId;
		public Argument_One_ID_ONLY OnAdLoaded;
		bool created;

		public void Create() { created = true; }

		public void Load()
		{
			if (!created) return;
			Engine.RunNextFrame(() => { if (OnAdLoaded != null) OnAdLoaded(Id); });
		}

		public void Show() { Engine.Log("admob: show interstitial " + Id); }
	}

	public static class AdmobManager
	{
		static readonly Dictionary<string, InterstitialAd> ads = new Dictionary<string, InterstitialAd>();

		public static InterstitialAd PrepareInterstitialAd(string id)
		{
			InterstitialAd ad = new InterstitialAd { Id = id };
			ads[id] = ad;
			return ad;
		}

		public static T Get<T>(string id) where T : InterstitialAd
		{
			InterstitialAd ad;
			return ads.TryGetValue(id, out ad) ? ad as T : null;
		}
	}
}
