using UnityEngine;

/// <summary>
/// Start stores the world position once, so later moves of the transform don't update armyPosition.
/// </summary>
public class Position : MonoBehaviour
{
	//declares a Vector3 for the position of the province
	public Vector3 armyPosition;
	// Start is called before the first frame update
	void Start()
	{
		//gets the x y z cordinates of the province
		armyPosition = new Vector3(transform.position.x, transform.position.y, transform.position.z);
	}

	// Update is called once per frame
	void Update()
	{
		
	}
}
