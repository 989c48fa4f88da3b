/*
 * Builds a four-sided pyramid mesh when Rebuild is called; Start and Update do nothing. With
 * sharedVertices, four vertices are shared and RecalculateNormals averages them across faces.
 * Otherwise twelve per-face vertices give flat faces.
 */
using UnityEngine;

[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(MeshCollider))]
public class Tetrahedron : MonoBehaviour 
{
	public bool sharedVertices;

	public void Rebuild () 
	{
		MeshFilter _meshFilter = GetComponent<MeshFilter> ();
		if (_meshFilter == null) {
			Debug.LogError ("MeshFilter not found!");
			return;
		}

		// The base is an equilateral triangle of side 1 on y = 0, with height √0.75 ≈ 0.866. p3
		// sits 0.866 above the base centroid (0.5, 0, 0.289).
		Vector3 p0 = new Vector3 (0, 0, 0),
		p1 = new Vector3 (1, 0, 0),
		p2 = new Vector3 (0.5f, 0, Mathf.Sqrt (0.75f)),
		p3 = new Vector3 (0.5f, Mathf.Sqrt (0.75f), Mathf.Sqrt (0.75f) / 3.0f);

		// sharedMesh is edited in place; if none exists, assigning mesh creates one, which
		// sharedMesh then returns.
		Mesh _mesh = _meshFilter.sharedMesh;
		if (_mesh == null) {
			_meshFilter.mesh = new Mesh ();
			_mesh = _meshFilter.sharedMesh;
		}
		// Clearing first stops old triangle indices from pointing past a shorter new vertex array.
		_mesh.Clear ();

		if (sharedVertices) {
			_mesh.vertices   = new Vector3[] {p0, p1, p2, p3};
			_mesh.triangles  = new int[] {0, 1, 2, 0, 2, 3, 2, 1, 3, 0, 3, 1};
			_mesh.uv = new Vector2[] {new Vector2 (0, 0), new Vector2 (1, 0), new Vector2 (0, 1), new Vector2 (1, 1)};
		}else{
			_mesh.vertices   = new Vector3[] {p0, p1, p2, p0, p2, p3, p2, p1, p3, p0, p3, p1};
			_mesh.triangles  = new int[] {0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11};
			Vector2 zero = new Vector2 (0, 0), one = new Vector2 (1, 0), other = new Vector2 (0.5f, 1);
			_mesh.uv = new Vector2[] {zero, one, other, zero, one, other, zero, one, other, zero, one, other};
		}
		_mesh.RecalculateNormals ();
		_mesh.RecalculateBounds ();
	}

	void Start () {
		
	}

	// Update is called once per frame
	void Update () {

	}
}
