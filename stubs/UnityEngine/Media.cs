// Stand-in for the engine (UnityEngine): plain, headless; just what the game's scripts call. Camera, renderers, meshes, animation, audio, particles, colliders.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }

	public class Camera : Behaviour
	{
		public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
		public Color backgroundColor { get; set; }
		public float fieldOfView { get; set; } = 60f;
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public float depth { get; set; }
		public int cullingMask { get; set; } = -1;
		public float aspect => (float)Screen.width / Screen.height;
		public static Camera main
		{
			get
			{
				foreach (GameObject g in World.objects)
					if (g.Live && g.tag == "MainCamera") { Camera c = g.GetComponent<Camera>(); if (c != null && c.enabled) return c; }
				return null;
			}
		}
		public static Camera current => main;
		public static Camera[] allCameras => Array.FindAll(FindObjectsOfType<Camera>(), c => c.enabled);
		// Simple projection for the calls that need screen/world mapping.
		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 l = transform.InverseTransformPoint(p);
			if (orthographic) return new Vector3(l.x / (orthographicSize * 2 * aspect) + 0.5f, l.y / (orthographicSize * 2) + 0.5f, l.z);
			float h = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * l.z;
			return l.z == 0 ? new Vector3(0.5f, 0.5f, 0) : new Vector3(l.x / (h * aspect) * 0.5f + 0.5f, l.y / h * 0.5f + 0.5f, l.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			if (orthographic) return transform.TransformPoint(new Vector3((v.x - 0.5f) * orthographicSize * 2 * aspect, (v.y - 0.5f) * orthographicSize * 2, v.z));
			float h = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * v.z;
			return transform.TransformPoint(new Vector3((v.x - 0.5f) * 2 * h * aspect, (v.y - 0.5f) * 2 * h, v.z));
		}
		public Vector3 WorldToScreenPoint(Vector3 p) { Vector3 v = WorldToViewportPoint(p); return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z); }
		public Vector3 ScreenToWorldPoint(Vector3 p) => ViewportToWorldPoint(new Vector3(p.x / Screen.width, p.y / Screen.height, p.z));
		public Vector3 ScreenToViewportPoint(Vector3 p) => new Vector3(p.x / Screen.width, p.y / Screen.height, p.z);
		public Vector3 ViewportToScreenPoint(Vector3 v) => new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		public Ray ScreenPointToRay(Vector3 p) { Vector3 o = transform.position; return new Ray(o, ScreenToWorldPoint(new Vector3(p.x, p.y, 1)) - o); }
	}

	public class Light : Behaviour { public Color color { get; set; } = Color.white; public float intensity { get; set; } = 1f; }

	public class Shader : Object
	{
		public static Shader Find(string name) => new Shader { name = name };
	}

	public class Texture : Object { public int width { get; set; } public int height { get; set; } }
	public class Texture2D : Texture
	{
		internal Texture2D() { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public bool LoadImage(byte[] data) => data != null;
		public void Apply() { }
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> props = new Dictionary<string, object>();
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { shader = source.shader; color = source.color; mainTexture = source.mainTexture; name = source.name; foreach (var p in source.props) props[p.Key] = p.Value; }
		internal Material() { }
		public Shader shader { get; set; }
		public Color color { get; set; } = Color.white;
		public Texture mainTexture { get; set; }
		public Vector2 mainTextureOffset { get; set; }
		public Vector2 mainTextureScale { get; set; } = Vector2.one;
		public int renderQueue { get; set; } = 2000;
		public void SetColor(string p, Color c) { if (p == "_Color") color = c; else props[p] = c; }
		public Color GetColor(string p) => p == "_Color" ? color : props.TryGetValue(p, out object v) ? (Color)v : Color.clear;
		public void SetFloat(string p, float f) => props[p] = f;
		public float GetFloat(string p) => props.TryGetValue(p, out object v) ? (float)v : 0f;
		public void SetTexture(string p, Texture t) { if (p == "_MainTex") mainTexture = t; else props[p] = t; }
		public Texture GetTexture(string p) => p == "_MainTex" ? mainTexture : props.TryGetValue(p, out object v) ? (Texture)v : null;
		public bool HasProperty(string p) => p == "_Color" || p == "_MainTex" || props.ContainsKey(p);
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public bool castShadows { get; set; } = true;
		public bool receiveShadows { get; set; } = true;
		public Material[] sharedMaterials { get; set; } = new Material[0];
		public Material sharedMaterial { get => sharedMaterials.Length > 0 ? sharedMaterials[0] : null; set => sharedMaterials = new[] { value }; }
		// Reading material gives this renderer its own copy, as the engine does.
		[NonSerialized] bool own;
		public Material material
		{
			get { if (!own && sharedMaterial != null) { sharedMaterial = new Material(sharedMaterial); own = true; } return sharedMaterial; }
			set { sharedMaterial = value; own = true; }
		}
		public Material[] materials { get => sharedMaterials; set => sharedMaterials = value; }
		public int sortingOrder { get; set; }
		public bool isVisible => enabled && gameObject.activeInHierarchy;
		public Bounds bounds
		{
			get
			{
				MeshFilter f = GetComponent<MeshFilter>();
				if (f == null || f.sharedMesh == null || f.sharedMesh.vertices.Length == 0) return new Bounds(transform.position, Vector3.zero);
				Matrix4x4 m = transform.localToWorldMatrix; Vector3[] v = f.sharedMesh.vertices;
				Bounds b = new Bounds(m.MultiplyPoint3x4(v[0]), Vector3.zero);
				foreach (Vector3 p in v) b.Encapsulate(m.MultiplyPoint3x4(p));
				return b;
			}
		}
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { public Mesh sharedMesh { get; set; } }

	public class Mesh : Object
	{
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public Vector3[] normals { get; set; } = new Vector3[0];
		public Vector2[] uv { get; set; } = new Vector2[0];
		public Color[] colors { get; set; } = new Color[0];
		public int[] triangles { get; set; } = new int[0];
		public int vertexCount => vertices.Length;
		public int subMeshCount { get; set; } = 1;
		public Bounds bounds { get; set; }
		public void Clear() { vertices = new Vector3[0]; normals = new Vector3[0]; uv = new Vector2[0]; colors = new Color[0]; triangles = new int[0]; }
		public void RecalculateBounds()
		{
			Bounds b = new Bounds(vertices.Length > 0 ? vertices[0] : Vector3.zero, Vector3.zero);
			foreach (Vector3 v in vertices) b.Encapsulate(v);
			bounds = b;
		}
		public void RecalculateNormals() { }
		public void Optimize() { }
		// Joins the given meshes: vertices through each instance's matrix, triangles re-indexed.
		public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes = true, bool useMatrices = true)
		{
			List<Vector3> v = new List<Vector3>(), n = new List<Vector3>(); List<Vector2> uvs = new List<Vector2>(); List<int> t = new List<int>();
			foreach (CombineInstance c in combine)
			{
				if (c.mesh == null) continue;
				int b = v.Count;
				foreach (Vector3 p in c.mesh.vertices) v.Add(useMatrices ? c.transform.MultiplyPoint3x4(p) : p);
				foreach (Vector3 p in c.mesh.normals) n.Add(useMatrices ? c.transform.MultiplyVector(p).normalized : p);
				uvs.AddRange(c.mesh.uv);
				foreach (int i in c.mesh.triangles) t.Add(i + b);
			}
			vertices = v.ToArray(); normals = n.Count == v.Count ? n.ToArray() : new Vector3[0]; uv = uvs.Count == v.Count ? uvs.ToArray() : new Vector2[0]; triangles = t.ToArray();
			subMeshCount = 1;
			RecalculateBounds();
		}
	}

	public struct CombineInstance
	{
		public Mesh mesh { get; set; }
		public int subMeshIndex { get; set; }
		public Matrix4x4 transform { get; set; }
	}

	public class MeshFilter : Component
	{
		[NonSerialized] bool own;
		public Mesh sharedMesh { get; set; }
		public Mesh mesh
		{
			get
			{
				if (sharedMesh == null) { sharedMesh = new Mesh { name = "" }; own = true; }
				else if (!own) { sharedMesh = Instantiate(sharedMesh); own = true; }
				return sharedMesh;
			}
			set { sharedMesh = value; own = true; }
		}
	}

	public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8, Clamp = 1 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
	public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }

	public class AnimationClip : Object
	{
		public float length { get; set; } = 1f;
		public float frameRate { get; set; } = 30f;
		public WrapMode wrapMode { get; set; }
		public bool legacy { get; set; } = true;
	}

	[Serializable] public class AnimationState
	{
		public AnimationClip clip { get; internal set; }
		public string name { get; set; }
		public float length => clip != null ? clip.length : 0f;
		public float speed { get; set; } = 1f;
		public float time { get; set; }
		public float normalizedTime { get => length > 0 ? time / length : 0; set => time = value * length; }
		public float weight { get; set; }
		public bool enabled { get; set; }
		public WrapMode wrapMode { get; set; }
		public int layer { get; set; }
	}

	// Keeps the clips and records which one plays (no real animation).
	public class Animation : Behaviour, IEnumerable
	{
		List<AnimationState> states = new List<AnimationState>();
		string playing;
		float playStart;
		public AnimationClip clip { get; set; }
		public bool playAutomatically { get; set; } = true;
		public WrapMode wrapMode { get; set; }
		public string playingName => IsAnyPlaying() ? playing : null;
		public AnimationState this[string name] => states.Find(s => s.name == name);
		public void AddClip(AnimationClip clip, string newName) { RemoveClip(newName); states.Add(new AnimationState { clip = clip, name = newName, wrapMode = clip != null ? clip.wrapMode : WrapMode.Default }); }
		public void RemoveClip(string name) => states.RemoveAll(s => s.name == name);
		public AnimationClip GetClip(string name) => this[name]?.clip;
		public int GetClipCount() => states.Count;
		public bool Play() => Play(clip != null ? clip.name : null);
		public bool Play(string animation, PlayMode mode = PlayMode.StopSameLayer)
		{
			AnimationState s = animation == null ? null : this[animation];
			if (s == null && clip != null && clip.name == animation) { AddClip(clip, animation); s = this[animation]; }
			if (s == null) return false;
			foreach (AnimationState o in states) o.enabled = false;
			s.enabled = true; s.time = 0; playing = animation; playStart = Time.time;
			return true;
		}
		public void CrossFade(string animation, float fadeLength = 0.3f, PlayMode mode = PlayMode.StopSameLayer) => Play(animation, mode);
		public void CrossFadeQueued(string animation, float fadeLength = 0.3f, QueueMode queue = QueueMode.CompleteOthers) => Play(animation);
		public void Stop() { playing = null; foreach (AnimationState s in states) s.enabled = false; }
		public void Stop(string name) { if (playing == name) Stop(); }
		public void Rewind() { playStart = Time.time; }
		public void Sample() { }
		bool IsAnyPlaying()
		{
			AnimationState s = playing == null ? null : this[playing];
			if (s == null) return false;
			WrapMode w = s.wrapMode != WrapMode.Default ? s.wrapMode : wrapMode;
			return w == WrapMode.Loop || w == WrapMode.PingPong || w == WrapMode.ClampForever || Time.time - playStart < s.length / Mathf.Max(s.speed, 1e-6f);
		}
		public bool isPlaying => IsAnyPlaying();
		public bool IsPlaying(string name) => playing == name && IsAnyPlaying();
		public IEnumerator GetEnumerator() => states.ToArray().GetEnumerator();
	}

	public struct AnimatorStateInfo
	{
		internal string state; internal float len, time;
		public bool IsName(string name) => state == name;
		public float length => len;
		public float normalizedTime => len > 0 ? time / len : 0;
	}

	public class RuntimeAnimatorController : Object { public AnimationClip[] animationClips { get; set; } = new AnimationClip[0]; }

	// Records the state that plays and the parameters set.
	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		float stateStart;
		public string currentState { get; private set; }
		public float speed { get; set; } = 1f;
		public RuntimeAnimatorController runtimeAnimatorController { get; set; }
		public void Play(string stateName, int layer = -1, float normalizedTime = 0f) { currentState = stateName; stateStart = Time.time; }
		public void CrossFade(string stateName, float transitionDuration, int layer = -1, float normalizedTime = 0f) => Play(stateName);
		public void SetTrigger(string name) => parameters[name] = true;
		public void ResetTrigger(string name) => parameters.Remove(name);
		public void SetBool(string name, bool v) => parameters[name] = v;
		public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && (bool)v;
		public void SetFloat(string name, float v) => parameters[name] = v;
		public float GetFloat(string name) => parameters.TryGetValue(name, out object v) ? (float)v : 0f;
		public void SetInteger(string name, int v) => parameters[name] = v;
		public int GetInteger(string name) => parameters.TryGetValue(name, out object v) ? (int)v : 0;
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer)
		{
			AnimationClip c = runtimeAnimatorController == null ? null : Array.Find(runtimeAnimatorController.animationClips, x => x != null && x.name == currentState);
			return new AnimatorStateInfo { state = currentState, len = c != null ? c.length : 0, time = Time.time - stateStart };
		}
	}

	public class ParticleSystem : Component
	{
		public float startDelay { get; set; }
		public float duration { get; set; } = 5f;
		public bool loop { get; set; } = true;
		public bool playOnAwake { get; set; } = true;
		public float emissionRate { get; set; } = 10f;
		public Color startColor { get; set; } = Color.white;
		public float startSize { get; set; } = 1f;
		public float startSpeed { get; set; } = 5f;
		public float startLifetime { get; set; } = 5f;
		public float playbackSpeed { get; set; } = 1f;
		public int particleCount { get; private set; }
		public bool isPlaying { get; private set; }
		public bool isStopped => !isPlaying;
		public void Play() => Play(true);
		public void Play(bool withChildren) { isPlaying = true; if (withChildren) foreach (Transform k in transform) k.GetComponent<ParticleSystem>()?.Play(true); }
		public void Stop() => Stop(true);
		public void Stop(bool withChildren) { isPlaying = false; if (withChildren) foreach (Transform k in transform) k.GetComponent<ParticleSystem>()?.Stop(true); }
		public void Pause() => isPlaying = false;
		public void Clear() => particleCount = 0;
		public void Emit(int count) => particleCount += count;
		public bool IsAlive() => isPlaying || particleCount > 0;
	}

	public class AudioClip : Object
	{
		public float length { get; set; }
		public int samples { get; set; }
		public int channels { get; set; } = 1;
		public int frequency { get; set; } = 44100;
	}

	// Keeps volume and the clips played; no sound.
	public class AudioSource : Behaviour
	{
		float started;
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool mute { get; set; }
		public bool loop { get; set; }
		public bool playOnAwake { get; set; } = true;
		public AudioClip clip { get; set; }
		public AudioClip lastOneShot { get; private set; }
		public int oneShotCount { get; private set; }
		bool playing;
		public bool isPlaying => playing && clip != null && (loop || Time.time - started < clip.length);
		public float time { get => playing ? Time.time - started : 0; set => started = Time.time - value; }
		public void Play() { playing = true; started = Time.time; }
		public void Play(ulong delay) => Play();
		public void Stop() => playing = false;
		public void Pause() => playing = false;
		public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1f);
		public void PlayOneShot(AudioClip clip, float volumeScale) { lastOneShot = clip; oneShotCount++; }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
		public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
	}
	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
		public override Bounds bounds
		{
			get
			{
				Matrix4x4 m = transform.localToWorldMatrix; Vector3 e = size * 0.5f;
				Bounds b = new Bounds(m.MultiplyPoint3x4(center), Vector3.zero);
				for (int i = 0; i < 8; i++) b.Encapsulate(m.MultiplyPoint3x4(center + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z)));
				return b;
			}
		}
	}
	public class SphereCollider : Collider { public Vector3 center { get; set; } public float radius { get; set; } = 0.5f; }
	public class MeshCollider : Collider { public Mesh sharedMesh { get; set; } }
	public class Rigidbody : Component { public bool isKinematic { get; set; } public bool useGravity { get; set; } = true; public Vector3 velocity { get; set; } }
}
