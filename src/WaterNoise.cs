using UnityEngine;

/// <summary>
/// Rewrites the vertex heights every frame from scrolling Perlin noise.
/// </summary>
public class WaterNoise : MonoBehaviour
{
	//The power or "amplitude" of the waves being displayed
	public float power = 3f;
	//The scale or width of the ripples
	public float scale = 1f;
	//How fast time will display the waves
	public float timeScale = 1f;
	
	//changing variables for next frame
	//offsets for change in x and change in y
	private float xOffset;
	private float yOffset;

	MeshFilter mf;  

	// Start is called before the first frame update
	void Start()
	{

		//Hexagon field
		mf = GetComponent<MeshFilter>();

		MakeNoise();
	}
	
	// Update is called once per frame
	void Update()
	{
		MakeNoise();

		//Increases offset with the progression of time, making waves
		xOffset += Time.deltaTime * timeScale;
		yOffset += Time.deltaTime * timeScale;

	}

	float CalculateHeight(float x, float y)
	{
		//These values must be high enough to not display as clearly linear functions or slopes
		float xCord = x * scale + xOffset;
		float yCord = y * scale + yOffset;

		// PerlinNoise returns roughly 0..1, so heights stay roughly between 0 and power.
		return Mathf.PerlinNoise(xCord, yCord);
	}

	void MakeNoise()
	{
		// mf.mesh gives this renderer its own mesh instance, so the shared mesh asset isn't
		// changed.
		Vector3[] vertices = mf.mesh.vertices;

		for (int i = 0; i < vertices.Length; i++)
		{
			vertices[i].y = CalculateHeight(vertices[i].x, vertices[i].z) * power;
		}

		mf.mesh.vertices = vertices;
	}
}
