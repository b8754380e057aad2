// Stand-in for the ad services behind the localized scripts' ad messages (Chartboost and Unity
// Ads). An ad service is not rebuilt: this component answers the messages the way the services'
// callbacks would, a frame later as a shown ad reports back, and logs what would have been shown.
using System.Collections;
using UnityEngine;
using UnityEngine.Hosting;

public class AdService : MonoBehaviour
{
	void OnEnable()
	{
		Messenger<string>.AddListener("cache chartboost ads", Cache);
		Messenger<string>.AddListener("show chartboost ads", ShowChartboost);
		Messenger<bool>.AddListener("show unity ads", ShowUnityAds);
		Messenger<bool>.AddListener("show unity ads free", ShowUnityAdsFree);
	}

	void OnDisable()
	{
		Messenger<string>.RemoveListener("cache chartboost ads", Cache);
		Messenger<string>.RemoveListener("show chartboost ads", ShowChartboost);
		Messenger<bool>.RemoveListener("show unity ads", ShowUnityAds);
		Messenger<bool>.RemoveListener("show unity ads free", ShowUnityAdsFree);
	}

	void Cache(string location)
	{
		Engine.Log("chartboost: cached " + location);
		StartCoroutine(Later("loadedVideo"));
	}

	void ShowChartboost(string location)
	{
		Engine.Log("chartboost: show " + location);
		if (location == "reward video") StartCoroutine(Later("showVideo"));
	}

	void ShowUnityAds(bool reward) { Show("unity ads", reward); }

	void ShowUnityAdsFree(bool reward) { Show("unity ads free", reward); }

	void Show(string kind, bool reward)
	{
		Engine.Log("unityads: show " + kind + (reward ? " (reward)" : string.Empty));
		StartCoroutine(Later("finishedAds"));
	}

	/// <summary>Answers on the next frame, to whoever still listens then.</summary>
	IEnumerator Later(string message)
	{
		yield return null;
		Messenger.Broadcast(message);
	}
}
