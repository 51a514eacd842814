/*
 * Builds a flat square grid mesh, centred on the origin with side length size, and gives it to
 * this object's MeshFilter on start.
 */
using System.Collections.Generic;
using UnityEngine;

public class WaterPlane : MonoBehaviour
{
	public float size = 1f;
	public int gridSize = 16;
	private MeshFilter filter;

	// Start is called before the first frame update
	void Start()
	{
		filter = GetComponent<MeshFilter>();
		filter.mesh = GenerateMesh();
	}

	Mesh GenerateMesh()
	{
		Mesh mesh = new Mesh();

		List<Vector3> vertices = new List<Vector3>();
		List<Vector3> normals = new List<Vector3>();
		List<Vector2> uv = new List<Vector2>();

		// Each side has gridSize+1 vertices, and a vertex's index is x*(gridSize+1)+y, so 16 gives
		// 289 vertices.
		for (int x = 0; x < gridSize + 1; x++)
		{
			for (int y = 0; y < gridSize + 1; y++)
			{
				vertices.Add(new Vector3(-size * 0.5f + size * (x / (float)gridSize), 0, -size * 0.5f + size * (y / (float)gridSize)));
				normals.Add(Vector3.up);
				uv.Add(new Vector2(x / (float)gridSize, y / (float)gridSize));
			}
		}

		List<int> triangles = new List<int>();

		int vertCount = gridSize + 1;

		// Here i+1 is the next y and i+vertCount is the next x. The loop stops before the last x
		// column, and the modulo skips each column's final y. That gives two triangles per cell,
		// 512 for 16.
		for (int i = 0; i < vertCount * vertCount - vertCount; i++)
		{
			if ((i + 1) % vertCount != 0)
			{
				triangles.AddRange(new List<int>()
				{
					i + 1 + vertCount, i + vertCount, i, i, i + 1, i + vertCount + 1
				});
			}
		}

		mesh.SetVertices(vertices);
		mesh.SetNormals(normals);
		mesh.SetUVs(0, uv);
		mesh.SetTriangles(triangles, 0);

		return mesh;
	}
}
