// An edition is the set of scenes the host can lay out for one generation of the scripts. Art is
// blank placeholders; prefabs are inactive objects kept for Instantiate.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Hosting;

namespace Example
{
	abstract class Edition
	{
		protected readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

		public abstract string First { get; }
		public bool Has(string scene) { return scenes.ContainsKey(scene); }
		public void LayOut(string scene) { scenes[scene](); }

		public static Edition Named(string name)
		{
			switch (name)
			{
				case "classic": return new ClassicEdition(false);
				case "v2": return new ClassicEdition(true);
				case "localized": return new LocalizedEdition();
				default: throw new ArgumentException("no edition '" + name + "'. " + GameHost.Usage);
			}
		}

		// ---- helpers for laying out objects

		protected static GameObject Obj(string name, float x = 0, float y = 0, float z = 0, string tag = null, GameObject parent = null)
		{
			GameObject go = new GameObject(name);
			if (tag != null) go.tag = tag;
			if (parent != null) go.transform.parent = parent.transform;
			go.transform.localPosition = new Vector3(x, y, z);
			return go;
		}

		protected static GameObject Prefab(string name, string tag = null)
		{
			return Engine.Prefab(Obj(name, 0, 0, 0, tag));
		}

		protected static GameObject Inactive(GameObject go)
		{
			go.SetActive(false);
			return go;
		}

		protected static BoxCollider Box(GameObject go, float sx, float sy, float sz, bool trigger)
		{
			BoxCollider box = go.AddComponent<BoxCollider>();
			box.size = new Vector3(sx, sy, sz);
			box.center = new Vector3(0, sy / 2, 0);
			box.isTrigger = trigger;
			return box;
		}

		/// <summary>A trigger zone told apart by its name.</summary>
		protected static GameObject Zone(string name, float x, float z, float size)
		{
			GameObject go = Obj(name, x, 0, z);
			Box(go, size, 3, size, true);
			return go;
		}

		protected static Texture2D Tex(string name) { return new Texture2D { name = name }; }
		protected static Material Mat(string name) { return new Material { name = name }; }

		/// <summary>A touch control: a GUITexture whose inset is placed from the screen centre.</summary>
		protected static GUITexture Pad(string name, string tag = null)
		{
			GUITexture t = Obj(name, 0.5f, 0.5f, 0, tag).AddComponent<GUITexture>();
			t.texture = Tex(name);
			return t;
		}

		protected static Light DirectionalLight()
		{
			GameObject go = Obj("Directional light", 0, 50, 0, "dl");
			go.transform.rotation = Quaternion.Euler(50, 30, 0);
			go.AddComponent<LensFlare>();
			return go.AddComponent<Light>();
		}

		protected static Transform[] Points(string prefix, int count, float x0, float z0, float dx, float dz, string tag = null)
		{
			Transform[] points = new Transform[count];
			for (int i = 0; i < count; i++) points[i] = Obj(prefix + (i + 1), x0 + dx * i, 0, z0 + dz * i, tag).transform;
			return points;
		}
	}
}
