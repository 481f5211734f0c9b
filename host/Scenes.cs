// What the engine's scenes and prefabs hold: the host builds scene 0 (menus), 1 (the run) and 2
// (loading) from the game's classes and registers the prefabs that Resources.Load paths name. Only
// what the code needs to be a specific value is set; other references get blank placeholders.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		public const int UILayer = 5;

		// Each area's parts, in its own file: view arrays and parts (into viewParts), prefabs, and what it
		// adds to a scene.
		static partial void MenuPartsHub();
		static partial void MenuPartsShop();
		static partial void RunPartsMain();
		static partial void PartsEffects();
		static partial void MenuSceneHub(UIManager ui);
		static partial void MenuSceneShop(UIManager ui);
		static partial void MenuSceneEffects(UIManager ui);
		static partial void RunSceneEffects();

		public static void Register()
		{
			Engine.RegisterScene(GlobalDefine.UI_Scene, MenuScene);
			Engine.RegisterScene(GlobalDefine.Game_Scene, RunScene);
			Engine.RegisterScene(GlobalDefine.Loading_Scene, LoadingScene);
			Engine.BeginBuild();
			Prefab("Controller/CSVData", typeof(CSVData));
			Prefab("Controller/PlayerData", typeof(PlayerDataManager));
			MenuPartsHub();
			MenuPartsShop();
			RunPartsMain();
			PartsEffects();
			MenuPrefabs();
			RunPrefabs();
			foreach (GameObject p in prefabs) Engine.MakeAsset(p);
			prefabs.Clear();
			Engine.EndBuild();
		}

		// ---- building blocks ----
		public static GameObject Obj(string name, Transform parent, params Type[] components)
		{
			GameObject go = new GameObject(name);
			if (parent != null) { go.transform.parent = parent; go.layer = parent.gameObject.layer; }
			foreach (Type t in components) go.AddComponent(t);
			return go;
		}
		public static T Add<T>(string name, Transform parent) where T : Component
		{
			return (T)Obj(name, parent, typeof(T)).GetComponent(typeof(T));
		}
		// A prefab: an object kept out of the scene, registered under its Resources path.
		public static GameObject Prefab(string path, params Type[] components)
		{
			GameObject go = Obj(path.Substring(path.LastIndexOf('/') + 1), null, components);
			Resources.Register(path, go);
			prefabs.Add(go);
			return go;
		}
		static readonly List<GameObject> prefabs = new List<GameObject>();
		// Fills an array field with count children of its element type, named name0, name1...
		public static Array Items(Component owner, string field, int count, Transform parent = null)
		{
			FieldInfo f = owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			Type e = f.FieldType.GetElementType();
			Array a = Array.CreateInstance(e, count);
			for (int i = 0; i < count; i++)
			{
				GameObject go = Obj(field + i, parent ?? owner.transform);
				a.SetValue(e == typeof(GameObject) ? (object)go : e == typeof(Transform) ? go.transform : go.AddComponent(e), i);
			}
			f.SetValue(owner, a);
			return a;
		}
		public static void SetLayer(GameObject go, int layer)
		{
			foreach (Transform t in go.GetComponentsInChildren<Transform>(true)) t.gameObject.layer = layer;
		}

		// ---- scene 2: loading ----
		static void LoadingScene()
		{
			Loading loading = Add<Loading>("Loading", null);
			loading.rotationObj = Obj("rotationObj", loading.transform).transform;
		}
	}
}
