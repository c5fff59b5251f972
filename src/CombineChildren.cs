using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("Mesh/Combine Children")]
public class CombineChildren : MonoBehaviour
{
	/// This script combines child meshes into a single mesh per material and disables the original
	/// renderers. This is useful as a simple optimization to cut down on draw calls.
	public bool keepRecieveShadows;
	public bool keepCastShadows;
	
	void Start()
	{
		// worldToLocal × each child's localToWorld puts every mesh into this object's space. A
		// combined object at identity local transform then lands where the originals were.
		Matrix4x4 myTransform = transform.worldToLocalMatrix;
		Dictionary<Material, List<CombineInstance>> combines = new Dictionary<Material, List<CombineInstance>>();
		
		MeshRenderer[] meshRenderers = GetComponentsInChildren<MeshRenderer>();
		
		foreach (MeshRenderer r in meshRenderers) {
			foreach (Material m in r.sharedMaterials) {
				// One combined mesh per distinct material; null materials get none.
				if (m != null && !combines.ContainsKey(m))
					combines.Add(m, new List<CombineInstance>());
			}
		}
		
		MeshFilter[] filters = GetComponentsInChildren<MeshFilter>();
		
		foreach (MeshFilter f in filters)
		{
			// A mesh whose first material slot is empty has no bucket and is left as it is.
			if (f.sharedMesh == null || f.renderer.sharedMaterial == null) continue;
			
			CombineInstance ci = new CombineInstance();
			ci.mesh = f.sharedMesh;
			ci.transform = myTransform * f.transform.localToWorldMatrix;
			// Only the renderer's first material is used; a mesh is combined into that material's
			// bucket whatever its other materials.
			combines[f.renderer.sharedMaterial].Add(ci);
			
			// Originals are disabled, not destroyed, and their GameObjects stay.
			f.renderer.enabled = false;
		}
		
		foreach (Material m in combines.Keys)
		{
			var go = new GameObject("Combined mesh");
			go.transform.parent = transform;
			go.transform.localPosition = Vector3.zero;
			go.transform.localRotation = Quaternion.identity;
			go.transform.localScale = Vector3.one;
			
			MeshFilter meshFilter = go.AddComponent<MeshFilter>();
			// Merging submeshes gives a single submesh for the single material, and the matrices
			// from above are applied.
			meshFilter.mesh.CombineMeshes(combines[m].ToArray(), true, true);
			MeshRenderer meshRenderer = go.AddComponent<MeshRenderer>();
			meshRenderer.material = m;
			meshRenderer.castShadows = keepCastShadows;
			meshRenderer.receiveShadows = keepRecieveShadows;
		}
	}
}
