// Stand-in for the anti-cheat plug-in's ObscuredPrefs: values are stored plainly beside the
// PlayerPrefs, under keys of their own, so they never mix with the plain PlayerPrefs of the same
// name. There is no encryption and no decoder.
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	public static class ObscuredPrefs
	{
		public const string Prefix = "ObscuredPrefs/";

		public static bool HasKey(string key) { return PlayerPrefs.HasKey(Prefix + key); }
		public static void SetInt(string key, int value) { PlayerPrefs.SetInt(Prefix + key, value); }
		public static int GetInt(string key, int defaultValue = 0) { return PlayerPrefs.GetInt(Prefix + key, defaultValue); }
		public static void SetBool(string key, bool value) { PlayerPrefs.SetInt(Prefix + key, value ? 1 : 0); }
		public static bool GetBool(string key, bool defaultValue = false) { return PlayerPrefs.GetInt(Prefix + key, defaultValue ? 1 : 0) == 1; }
		public static void Save() { PlayerPrefs.Save(); }
	}
}
