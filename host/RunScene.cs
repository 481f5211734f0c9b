// Scene 1, the run, and its prefabs.
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		static void RunPrefabs()
		{
		}

		static void RunScene()
		{
			RunSceneEffects();
		}
	}
}
