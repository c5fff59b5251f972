// Stand-in for the engine (UnityEngine): plain, headless; just what the game's scripts call. Camera, renderers, meshes, animation, audio, particles, colliders.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum CameraClearFlags { Skybox = 1, Color = 2 }

	public class Camera : Behaviour
	{
		public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
		public static Camera main
		{
			get
			{
				foreach (GameObject g in World.objects)
					if (g.Live && g.tag == "MainCamera") { Camera c = g.GetComponent<Camera>(); if (c != null && c.enabled) return c; }
				return null;
			}
		}
	}

	public class Shader : Object
	{
		/// <summary>
		/// Gives a new Shader for any name in this stub, while Unity returns null when no shader of
		/// that name is found.
		/// </summary>
		public static Shader Find(string name) => new Shader { name = name };
	}

	public class Material : Object
	{
		/// <summary>
		/// The shader argument is dropped in this stub, unlike Unity, where it becomes the
		/// material's shader.
		/// </summary>
		public Material(Shader shader) { }
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public bool castShadows { get; set; } = true;
		public bool receiveShadows { get; set; } = true;
		public Material[] sharedMaterials { get; set; } = new Material[0];
		public Material sharedMaterial { get => sharedMaterials.Length > 0 ? sharedMaterials[0] : null; set => sharedMaterials = new[] { value }; }
		public Material material { set { sharedMaterial = value; } }
	}
	public class MeshRenderer : Renderer { }

	public class Mesh : Object
	{
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public Vector3[] normals { get; set; } = new Vector3[0];
		public Vector2[] uv { get; set; } = new Vector2[0];
		public int[] triangles { get; set; } = new int[0];
		public int vertexCount => vertices.Length;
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
			// mergeSubMeshes is ignored in this stub, so every instance lands in one triangle
			// list, while Unity with false keeps one submesh per instance.
			vertices = v.ToArray(); normals = n.Count == v.Count ? n.ToArray() : new Vector3[0]; uv = uvs.Count == v.Count ? uvs.ToArray() : new Vector2[0]; triangles = t.ToArray();
		}
	}

	public struct CombineInstance
	{
		public Mesh mesh { get; set; }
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
		}
	}

	public enum PlayMode { StopSameLayer = 0 }

	public class AnimationClip : Object
	{
		public float length { get; set; } = 1f;
	}

	[Serializable] public class AnimationState
	{
		public string name { get; set; }
		public bool enabled { get; set; }
	}

	// Keeps the clips and records which one plays (no real animation).
	public class Animation : Behaviour, IEnumerable
	{
		List<AnimationState> states = new List<AnimationState>();
		public AnimationClip clip { get; set; }
		public AnimationState this[string name] => states.Find(s => s.name == name);
		public void AddClip(AnimationClip clip, string newName) { RemoveClip(newName); states.Add(new AnimationState { name = newName }); }
		public void RemoveClip(string name) => states.RemoveAll(s => s.name == name);
		public int GetClipCount() => states.Count;
		public bool Play(string animation, PlayMode mode = PlayMode.StopSameLayer)
		{
			AnimationState s = animation == null ? null : this[animation];
			if (s == null && clip != null && clip.name == animation) { AddClip(clip, animation); s = this[animation]; }
			if (s == null) return false;
			foreach (AnimationState o in states) o.enabled = false;
			s.enabled = true;
			return true;
		}
		/// <summary>
		/// There is no fade in this stub: the state switches at once, where Unity blends over
		/// fadeLength seconds.
		/// </summary>
		public void CrossFade(string animation, float fadeLength = 0.3f, PlayMode mode = PlayMode.StopSameLayer) => Play(animation, mode);
		public IEnumerator GetEnumerator() => states.ToArray().GetEnumerator();
	}

	// Takes the calls; no animation.
	public class Animator : Behaviour
	{
		public void Play(string stateName, int layer = -1, float normalizedTime = 0f) { }
		public void CrossFade(string stateName, float transitionDuration, int layer = -1, float normalizedTime = 0f) => Play(stateName);
	}

	public class ParticleSystem : Component
	{
		public float startDelay { get; set; }
	}

	public class AudioClip : Object { }

	// Keeps volume and clip; no sound.
	public class AudioSource : Behaviour
	{
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }
		public AudioClip clip { get; set; }
		public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1f);
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}
	public class BoxCollider : Collider
	{
		public Vector3 size { get; set; } = Vector3.one;
	}
}
