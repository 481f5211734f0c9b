// What the engine's scenes and prefabs hold: the host builds scene 0 (menus), 1 (the run), 2
// (loading) and 3 (the developer test scripts) from the game's classes and registers the prefabs
// that Resources.Load paths name. Only what the code needs to be a specific value is set; other
// references get blank placeholders.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		public const int UILayer = 5;
		public const int TestScene = 3;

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
			Engine.RegisterScene(TestScene, DeveloperTestScene);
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

		// ---- scene 3: the developer test scripts, each on its own object ----
		static void DeveloperTestScene()
		{
			Add<Camera>("UICamera", null).gameObject.AddComponent<UICamera>();
			// The root bone moves 2 along z over the walk clip's second.
			AnimationClip walk = new AnimationClip { name = "walk" };
			walk.SetCurve("root", typeof(Transform), "localPosition.z", new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 2f)));
			TestAnimation ta = Add<TestAnimation>("TestAnimation", null);
			ta.clip = walk;
			ta.rootBone = Obj("root", ta.transform).transform;
			ta.gameObject.AddComponent<Animation>().clip = walk;
			Obj("TestAudio", null, typeof(AudioSource), typeof(TestAudio));
			Obj("TestBones", null, typeof(TestBones));
			Obj("TestCocor", null, typeof(TestCocor));
			Clips(Obj("TestCrossFade", null, typeof(TestCrossFade)), new AnimationClip { name = "Squat" }, new AnimationClip { name = "jump1" });
			Obj("TestInternal", null, typeof(TestInteranlCaller), typeof(TestInternal));
			Obj("TestNull", null, typeof(TestNull));
			Obj("TestPhysics", null, typeof(Rigidbody), typeof(TestPhysics));
			Obj("TestQ", null, typeof(TestQ));
			Obj("TestQuaternion", null, typeof(TestQuaternion));
			Obj("TestRotation", null, typeof(BoxCollider), typeof(TestRotation)).layer = UILayer;
			Obj("TestScale", Obj("parent", null).transform, typeof(TestScale)).transform.parent.localScale = new Vector3(2f, 2f, 2f);
			Obj("TestSystemInfo", null, typeof(TestSystemInfo));
			// jump1's end reloads this scene: it lasts 2 s here, so the walk's end comes first.
			Clips(Obj("TestClip", null, typeof(TestClip)), new AnimationClip { name = "jump1", length = 2f }, new AnimationClip { name = "Jumpchip" });
		}
		static Animation Clips(GameObject go, params AnimationClip[] clips)
		{
			Animation a = go.AddComponent<Animation>();
			a.playAutomatically = false;
			a.clips = clips;
			return a;
		}
	}
}
