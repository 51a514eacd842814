using UnityEngine;

public class ProvinceInfo : MonoBehaviour
{
	//give name in inspector to the provice
	public string provinceName;
	//this ID is used for identifyng the provices
	public string provinceId;
	// for future use maybe, flag to tell if province has been conquered or not
	public int provinceIsLifted = 0;
	// shows the faction of that province either monarchist or revolutionary
	public string provinceFaction;
	// this string changes if armies are on the provice
	// based on the army, the provice is conquered
	public string armyOnProvince;
	// the province has a castle(1) or not(0)
	// castles provide gold
	public int castles;

	// material of the province calculated on its faction
	public Material materialMonarchist;
	public Material materialRevolution;

	private MeshRenderer mr;

	// Start is called before the first frame update
	void Start()
	{
		// gets the mesh component
		mr = GetComponent<MeshRenderer>();
	
	}

	// Update is called once per frame
	void Update()
	{
		// check which army is on the province
		if(armyOnProvince == "ArmyRev")
		{
			// The army tag is applied every frame, so the faction follows the last army assigned.
			provinceFaction = "Revolutionary";
		}
		if(armyOnProvince == "ArmyMon")
		{
			provinceFaction = "Monarchist";
		}
		// changes the province's material based on the faction of the uppper army
		switch (provinceFaction)
		{
		// An unknown faction string keeps the current material.
		case "Monarchist":
			mr.material = materialMonarchist;
			break;
		case "Revolutionary":
			mr.material = materialRevolution;
			break;
		}

		//if the province has 1 castle then it will display it on the province,
		//if not then it won't
		if(castles == 0){
			// Child index 1 must be the castle object; counts above 1 leave it as it is.
			gameObject.transform.GetChild(1).gameObject.SetActive(false);
		}
		else if (castles == 1){
			gameObject.transform.GetChild(1).gameObject.SetActive(true);
		}
	}
}
