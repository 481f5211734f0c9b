// Stand-in for the Unity engine's built-in components and assets (rendering, physics, animation,
// audio): written for this project, plain data with the math and timing the scripts read.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Imitates Unity's components as plain data whose bounds, poses and playing times are worked
	/// out from their fields, the transform and Time. Engine calls their Update and OnEnable and
	/// runs Physics.Step each frame for triggers; no real rendering or physics takes place.
	/// </summary>
	public enum KeyCode { A, D, Q, S, W, X, Z, LeftArrow, RightArrow, Escape }
	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }
	public enum TextureWrapMode { Repeat, Clamp }
	public enum AudioRolloffMode { Logarithmic, Linear, Custom }
	public enum AnimationBlendMode { Blend, Additive }
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public class Camera : Behaviour
	{
		public float fov = 60f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public int cullingMask = -1;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public Color backgroundColor;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);
		public RenderTexture targetTexture;
		float aspectSet;
		/// <summary>
		/// Unity takes the aspect from the camera's pixel rect, but an unset aspect here is the
		/// whole screen's. So a camera drawing into half the width of a 1280x720 screen gets
		/// 1280/720 here, not Unity's 640/720.
		/// </summary>
		public float aspect { get { return aspectSet > 0f ? aspectSet : (float)Screen.width / Screen.height; } set { aspectSet = value; } }
		public static Camera main { get { GameObject go = GameObject.FindGameObjectWithTag("MainCamera"); return go == null ? null : go.camera; } }
		public void SetReplacementShader(Shader shader, string replacementTag) { }

		// Perspective (or orthographic) projection of a world point to pixels, z the distance.
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 v = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float w = Screen.width * rect.width, h = Screen.height * rect.height;
			float halfH = orthographic ? orthographicSize : (float)Math.Tan(fov * 0.5f * Mathf.Deg2Rad) * Mathf.Max(v.z, 0.0001f);
			float halfW = halfH * w / h;
			return new Vector3(Screen.width * rect.x + (v.x / halfW + 1f) * 0.5f * w, Screen.height * rect.y + (v.y / halfH + 1f) * 0.5f * h, v.z);
		}
		// Whether the renderer's centre lies in this camera's view and the camera draws its layer.
		internal bool Sees(Renderer r)
		{
			if ((cullingMask & (1 << r.gameObject.layer)) == 0) return false;
			Vector3 s = WorldToScreenPoint(r.bounds.center);
			return s.z > nearClipPlane && s.z < farClipPlane && s.x >= Screen.width * rect.x && s.x <= Screen.width * (rect.x + rect.width) && s.y >= Screen.height * rect.y && s.y <= Screen.height * (rect.y + rect.height);
		}
	}

	public class Shader : Object
	{
		// The shaders the game's materials name; any other name is not found.
		static readonly HashSet<string> known = new HashSet<string> { "Diffuse", "Unlit/Texture", "Transparent/Diffuse" };
		public static Shader Find(string name) { return known.Contains(name) ? new Shader { name = name } : null; }
		public static void SetGlobalFloat(string propertyName, float value) { }
		public static void SetGlobalColor(string propertyName, Color value) { }
	}
	public class Material : Object
	{
		public Shader shader;
		public Texture mainTexture { set { } }
		public Color color = Color.white;
		public Vector2 mainTextureScale = new Vector2(1f, 1f);
		public Material() { }
		public Material(Shader shader) { this.shader = shader; }
		public void SetTexture(string propertyName, Texture texture) { }
	}
	public class Texture : Object { public TextureWrapMode wrapMode; }
	public class RenderTexture : Texture
	{
		public int width, height, depth;
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; this.depth = depth; }
	}
	public struct BoneWeight { public int boneIndex0; public float weight0; }
	public class Mesh : Object
	{
		public Vector3[] vertices;
		public Vector3[] normals;
		public Vector2[] uv;
		public int[] triangles;
		public BoneWeight[] boneWeights;
		public Matrix4x4[] bindposes;
		public void RecalculateNormals()
		{
			normals = new Vector3[vertices.Length];
			for (int i = 0; i + 2 < triangles.Length; i += 3)
			{
				Vector3 a = vertices[triangles[i]], b = vertices[triangles[i + 1]], c = vertices[triangles[i + 2]];
				Vector3 n = Vector3.Cross(b - a, c - a);
				for (int k = 0; k < 3; k++) normals[triangles[i + k]] += n;
			}
			for (int i = 0; i < normals.Length; i++) normals[i] = normals[i].normalized;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
		/// <summary>
		/// Unity's material gives each renderer its own copy on first use, while sharedMaterial is
		/// the shared asset; here both are the same object.
		/// </summary>
		public Material sharedMaterial { get { return material; } set { material = value; } }
		public int lightmapIndex = -1;
		public Vector3 size = Vector3.one;
		/// <summary>
		/// Unity's bounds come from the mesh and the rotation; here they are the size field scaled
		/// by lossyScale around the position.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, Vector3.Scale(size, transform.lossyScale)); } }
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer
	{
		public Transform[] bones;
		public Mesh sharedMesh;
	}
	public class Projector : Behaviour
	{
		public float nearClipPlane = 0.1f, farClipPlane = 100f, aspectRatio = 1f, orthographicSize = 10f;
		public bool orthographic;
		public int ignoreLayers;
		public Material material;
	}
	public class ParticleSystem : Component
	{
		public float duration = 1f;
		public float playbackSpeed = 1f;
		float playedAt = -1f;
		/// <summary>
		/// Unity keeps a looping system playing until it is stopped; here it stops counting as
		/// playing once duration divided by playbackSpeed has passed.
		/// </summary>
		public bool isPlaying { get { return playedAt >= 0f && Time.time - playedAt < duration / Mathf.Max(playbackSpeed, 0.0001f); } }
		public void Play() { playedAt = Time.time; }
		public void Stop() { playedAt = -1f; }
		public bool IsAlive() { return isPlaying; }
	}
	public class GUIText : Behaviour
	{
		public string text = "";
		public int fontSize;
		public Vector2 pixelOffset;
		public Material material = new Material();
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public virtual Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
	}
	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
		public override Bounds bounds { get { return new Bounds(transform.TransformPoint(center), Abs(Vector3.Scale(size, transform.lossyScale))); } }
		static Vector3 Abs(Vector3 v) { return new Vector3(Mathf.Abs(v.x), Mathf.Abs(v.y), Mathf.Abs(v.z)); }
	}
	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }
	public class CharacterController : Collider
	{
		public float radius = 0.5f;
		public float height = 2f;
		public Vector3 center = new Vector3(0f, 1f, 0f);
		public bool isGrounded { get; private set; }
		public override Bounds bounds { get { return new Bounds(transform.position + center, new Vector3(radius * 2f, height, radius * 2f)); } }

		// Moves by motion and stands on y = 0 or on the top of a solid collider below.
		public CollisionFlags Move(Vector3 motion)
		{
			// Unity sweeps the capsule against every collider and can report Sides or Above; here
			// only the height is corrected, so walls never stop the motion.
			Vector3 p = transform.position + motion;
			float feet = center.y - height * 0.5f;
			float ground = Physics.GroundBelow(this, p, transform.position.y + feet);
			isGrounded = false;
			if (p.y + feet <= ground + 0.001f)
			{
				p.y = ground - feet;
				isGrounded = motion.y <= 0f;
			}
			transform.position = p;
			return isGrounded ? CollisionFlags.Below : CollisionFlags.None;
		}
	}
	public class Rigidbody : Component
	{
		public bool detectCollisions = true;
		public bool isKinematic;
		public void Sleep() { }
	}

	public class AnimationEvent
	{
		public float time;
		public string functionName;
		public Object objectReferenceParameter;
		public SendMessageOptions messageOptions;
	}
	public class AnimationClip : Object
	{
		public float length = 1f;
		public float frameRate = 30f;
		public WrapMode wrapMode;
		internal readonly List<AnimationEvent> events = new List<AnimationEvent>();
		internal readonly List<(string path, string property, AnimationCurve curve)> curves = new List<(string, string, AnimationCurve)>();
		public void AddEvent(AnimationEvent e) { events.Add(e); }
		public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve)
		{
			curves.Add((relativePath, propertyName, curve));
			Keyframe[] keys = curve.keys;
			if (keys.Length > 0) length = Mathf.Max(curves.Count == 1 ? 0f : length, keys[keys.Length - 1].time);
		}
	}
	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float time;
		public float speed = 1f;
		public float weight;
		public bool enabled;
		public int layer;
		public WrapMode wrapMode;
		public AnimationBlendMode blendMode;
		public float length { get { return clip.length; } }
		public static implicit operator bool(AnimationState s) { return s != null; }
		public float normalizedTime { get { return length > 0f ? time / length : 0f; } set { time = value * length; } }
	}
	public class Animation : Behaviour, IEnumerable
	{
		public AnimationClip clip;
		public AnimationClip[] clips = new AnimationClip[0];
		public WrapMode wrapMode;
		public bool playAutomatically = true;
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		Dictionary<string, AnimationState> States
		{
			get
			{
				if (states.Count == 0)
				{
					if (clip != null) AddClip(clip, clip.name);
					foreach (AnimationClip c in clips) if (c != null && !states.ContainsKey(c.name)) AddClip(c, c.name);
				}
				return states;
			}
		}
		public AnimationState this[string name] { get { AnimationState s; return States.TryGetValue(name, out s) ? s : null; } }
		public IEnumerator GetEnumerator() { return new List<AnimationState>(States.Values).GetEnumerator(); }
		public bool isPlaying { get { foreach (AnimationState s in States.Values) if (s.enabled) return true; return false; } }

		public void AddClip(AnimationClip c, string newName)
		{
			states[newName] = new AnimationState { name = newName, clip = c, wrapMode = c.wrapMode != WrapMode.Default ? c.wrapMode : wrapMode };
		}
		public bool Play() { return clip != null && Play(clip.name); }
		public bool Play(string name)
		{
			AnimationState s = this[name];
			if (s == null) { Debug.LogWarning("The animation state " + name + " could not be played because it couldn't be found!"); return false; }
			foreach (AnimationState o in States.Values) if (o != s && o.layer == s.layer) { o.enabled = false; o.weight = 0f; }
			if (!s.enabled) s.time = 0f;
			s.enabled = true; s.weight = 1f;
			return true;
		}
		public void CrossFade(string name) { Play(name); }
		/// <summary>
		/// Unity fades over fadeLength; here the state switches at once, as with Play.
		/// </summary>
		public void CrossFade(string name, float fadeLength) { Play(name); }
		public void Stop() { foreach (AnimationState s in States.Values) { s.enabled = false; s.time = 0f; } }
		public void Rewind() { foreach (AnimationState s in States.Values) s.time = 0f; }
		public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.enabled; }
		// Applies the current pose at once; this stand-in poses bones only through clip curves.
		public void Sample() { foreach (AnimationState s in States.Values) if (s.enabled) Pose(s); }

		void Pose(AnimationState s)
		{
			foreach (var c in s.clip.curves)
			{
				Transform t = c.path == "" ? transform : transform.Find(c.path);
				if (t == null) continue;
				float v = c.curve.Evaluate(s.time);
				Vector3 p = t.localPosition;
				// Unity animates the property the curve names; here any property ending in .x, .y
				// or .z is written into localPosition.
				if (c.property.EndsWith(".x")) p.x = v; else if (c.property.EndsWith(".y")) p.y = v; else if (c.property.EndsWith(".z")) p.z = v;
				t.localPosition = p;
			}
		}
		void OnEnable() { if (playAutomatically && clip != null && !isPlaying) Play(); }
		// Advances each playing state, fires the clips' events and ends Once clips.
		void Update()
		{
			foreach (AnimationState s in new List<AnimationState>(States.Values))
			{
				if (!s.enabled) continue;
				float before = s.time;
				s.time += Time.deltaTime * s.speed;
				foreach (AnimationEvent e in s.clip.events)
					if (e.time >= before && e.time < s.time || (before == 0f && e.time == 0f))
						gameObject.SendMessage(e.functionName, e.objectReferenceParameter, e.messageOptions);
				if (s.time >= s.length)
				{
					// PingPong wraps like Loop here, while Unity plays it backward; a Once clip
					// here ends posed at its last frame, where Unity rewinds it to the start.
					if (s.wrapMode == WrapMode.Loop || s.wrapMode == WrapMode.PingPong) s.time %= Mathf.Max(s.length, 0.0001f);
					else if (s.wrapMode != WrapMode.ClampForever) { s.time = s.length; Pose(s); s.enabled = false; continue; }
					else s.time = s.length;
				}
				Pose(s);
			}
		}
	}

	public class AudioClip : Object
	{
		public float length = 1f;
		public int frequency = 44100;
		public int samples { get { return (int)(length * frequency); } }
	}
	// Plays for the clip's length (scaled by pitch); nothing is heard.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool playOnAwake = true;
		public AudioRolloffMode rolloffMode;
		float playedAt = -1f;
		// Starts with its object (when set to) and stops when it is turned off.
		void OnEnable() { if (playOnAwake && clip != null) Play(); }
		void OnDisable() { Stop(); }
		public bool isPlaying
		{
			get
			{
				if (playedAt < 0f || clip == null) return false;
				return loop || Time.realtimeSinceStartup - playedAt < clip.length / Mathf.Max(Mathf.Abs(pitch), 0.0001f);
			}
		}
		public int timeSamples
		{
			get { return isPlaying ? (int)((Time.realtimeSinceStartup - playedAt) * pitch * clip.frequency) % Mathf.Max(clip.samples, 1) : 0; }
			set { playedAt = Time.realtimeSinceStartup - (clip == null ? 0f : value / (float)clip.frequency / Mathf.Max(pitch, 0.0001f)); }
		}
		public void Play() { playedAt = Time.realtimeSinceStartup; }
		public void Stop() { playedAt = -1f; }
	}

	// Overlaps between moving bodies (CharacterController or Rigidbody) and triggers, and the ground
	// under a CharacterController.
	static class Physics
	{
		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static bool On(Collider c) { return c != null && !c.destroyed && c.enabled && c.gameObject.activeInHierarchy; }
		static List<Collider> All()
		{
			List<Collider> list = new List<Collider>();
			foreach (GameObject go in Engine.Objects) if (go.activeInHierarchy) list.AddRange(go.GetComponents<Collider>());
			return list;
		}
		internal static float GroundBelow(CharacterController self, Vector3 p, float feetBefore)
		{
			float ground = 0f;
			foreach (Collider c in All())
			{
				if (c == self || c.isTrigger || c is CharacterController || !On(c)) continue;
				Bounds b = c.bounds;
				if (Mathf.Abs(p.x - b.center.x) <= b.extents.x + self.radius && Mathf.Abs(p.z - b.center.z) <= b.extents.z + self.radius
					&& b.max.y <= feetBefore + 0.5f && b.max.y > ground)
					ground = b.max.y;
			}
			return ground;
		}
		// Sends OnTriggerEnter once when a body and a trigger begin to overlap, to both.
		internal static void Step()
		{
			// Unity also sends OnTriggerStay and OnTriggerExit and tests the collider shapes; here
			// only OnTriggerEnter is sent, from overlaps of the bounds boxes.
			List<Collider> all = All();
			List<Collider> bodies = all.FindAll(c => On(c) && (c is CharacterController || c.GetComponent<Rigidbody>() != null));
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			foreach (Collider body in bodies)
				foreach (Collider trig in all)
				{
					if (trig == body || !trig.isTrigger || !On(trig) || trig.gameObject == body.gameObject) continue;
					if (!body.bounds.Intersects(trig.bounds)) continue;
					now.Add((body, trig));
					if (touching.Contains((body, trig))) continue;
					trig.gameObject.SendMessage("OnTriggerEnter", body, SendMessageOptions.DontRequireReceiver);
					if (On(body) && On(trig)) body.gameObject.SendMessage("OnTriggerEnter", trig, SendMessageOptions.DontRequireReceiver);
				}
			touching.Clear();
			touching.UnionWith(now);
		}
	}
}
