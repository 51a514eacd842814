using UnityEngine;
using PathCreation;

/// <summary>
/// Pans the rig with WASD or the screen edges, and zooms by moving the camera along a path.
/// </summary>
public class CameraController : MonoBehaviour
{
	public float camSpeed = 20f;
	public float camBorderThickness = 10f;

	public Vector2 panLimitX;
	public Vector2 panLimitY;
	public float scrollSpeed = 2f;
	public float minY;
	public float maxY;

	// The object on which the camera is attached
	public GameObject cameraTrajectory;
	//Generated path follower object
	public PathCreator pathCreator;
	//Distance that our object traveled 
	float distanceTravelled;

	// Update is called once per frame
	void Update()
	{
		//cameraTrajectory
		Vector3 position = cameraTrajectory.transform.position;
		// translation of the camera when you hover with the mouse to screen border
		if(Input.GetKey("w") || Input.mousePosition.y >= Screen.height - camBorderThickness)
		{
			// The keys move along negative axes: W moves -z and D moves -x.
			position.z -= camSpeed * Time.deltaTime;
		}

		if(Input.GetKey("s") || Input.mousePosition.y <= camBorderThickness)
		{
			position.z += camSpeed * Time.deltaTime;
		}

		if(Input.GetKey("d") || Input.mousePosition.x >= Screen.width - camBorderThickness)
		{
			position.x -= camSpeed * Time.deltaTime;
		}

		if(Input.GetKey("a") || Input.mousePosition.x <= camBorderThickness)
		{
			position.x += camSpeed * Time.deltaTime;
		}
		
		//Zoom in and out

		float scrollValue = Input.GetAxis("Mouse ScrollWheel");
		// Example: a scroll of 0.1 with scrollSpeed 2 at 60 fps adds 0.1*2*100/60 ≈ 0.33.
		distanceTravelled += scrollValue * scrollSpeed * 100 * Time.deltaTime;
		// minY and maxY limit the distance along the path, not the height.
		distanceTravelled = Mathf.Clamp(distanceTravelled, minY, maxY);
		transform.position = pathCreator.path.GetPointAtDistance(distanceTravelled, EndOfPathInstruction.Loop);
		transform.rotation = pathCreator.path.GetRotationAtDistance(distanceTravelled, EndOfPathInstruction.Loop);
		
		//Stops the camera from getting out of bounds
		position.x = Mathf.Clamp(position.x, panLimitX.x, panLimitX.y);
		// Clamped before it is written back, so the rig never leaves the pan limits.
		position.z = Mathf.Clamp(position.z, panLimitY.x, panLimitY.y);
		
		cameraTrajectory.transform.position = position;
	}
}
