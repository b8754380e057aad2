// Stand-in for the Presage ad SDK (WPresage). An ad service is not rebuilt: it has no ad to
// serve, so every request is answered with OnAdNotFound.
using UnityEngine.Hosting;

public static class WPresage
{
	public interface IADHandler
	{
		void OnAdNotFound();
		void OnAdFound();
		void OnAdClosed();
	}

	static bool initialized;

	public static void Initialize()
	{
		initialized = true;
		Engine.Log("presage: initialized");
	}

	public static void AdToServe(string type, IADHandler handler)
	{
		Engine.Log("presage: " + type + (initialized ? " requested, none to serve" : " requested before Initialize"));
		handler.OnAdNotFound();
	}
}
