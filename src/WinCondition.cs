using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Each frame counts Revolutionary provinces for the slider, checks whether either faction holds
/// every province, and handles Escape and the difficulty keys.
/// </summary>
public class WinCondition : MonoBehaviour
{
	// Gets the list of province children under the france parent
	[SerializeField] private GameObject france;
	[SerializeField] private GameObject Slider;

	// Scene bits to terminate on victory and eventually clean up
	public GameObject endScreenRev;
	public GameObject endScreenMon;
	public GameObject armyManager;
	public GameObject provinceSelectionManager;
	public GameObject uICard;
  	public ArmyAIManager ArmyAIManager;

	// Holds the faction of each province
	string[] frenchChildren = new string[24];
	//declare the counter of the revolutionize nation
	public int revCount = 0;

	// Empty start leftover bit
	void Start()
	{
		//nothing
	}

	// Checks every frame on Update
	void Update()
	{
		// Gets child component called provinceFaction, and returns the "string value" of the data
		for(int i = 0; i < 24; i++){
			// france needs at least 24 children, each with ProvinceInfo.
			frenchChildren[i]=france.transform.GetChild(i).GetComponent<ProvinceInfo>().provinceFaction;
		}

		// check how many provinces are controlled by revolutionaries
		revCount = 0;
		for (int i = 0; i < 24; i++){
			if(france.transform.GetChild(i).GetComponent<ProvinceInfo>().provinceFaction == "Revolutionary"){
			revCount += 1;			
			}
		}
		//find the Slider and set its value to the revolutionary province count
		Slider.transform.GetComponent<Slider>().value = revCount;


		// Unity/C# "Predicate" object that allows reading the "frenchChildren" string and telling us if it's regarding a certain object
		if (System.Array.TrueForAll(frenchChildren, faction => faction == "Monarchist"))
		{
			// A win needs all 24 provinces; any other faction string blocks both endings. This
			// check runs again every frame while it stays true.
			endScreenMon.SetActive(true);
			armyManager.SetActive(false);
			provinceSelectionManager.SetActive(false);
			uICard.SetActive(false);
			Debug.Log("Monarchists won!");

		}
		//same thing but with "Revolutionary" string
		if (System.Array.TrueForAll(frenchChildren, faction => faction == "Revolutionary"))
		{
			endScreenRev.SetActive(true);
			armyManager.SetActive(false);
			provinceSelectionManager.SetActive(false);
			uICard.SetActive(false);
			Debug.Log("Revolutionaries won!");
		}
		// if escape is pressed in the game the user is going to be returned to the menu
		if (Input.GetKeyDown("escape")) {
            // Loads the menu and unloads the game scene by path.
            SceneManager.LoadSceneAsync("Scenes/Menu");
            SceneManager.UnloadSceneAsync("Scenes/SampleScene");
        }
		// difficulty change buttons
        // Cpu do nothing (difficulty 0)
        if (Input.GetKeyDown(KeyCode.Alpha0) || Input.GetKeyDown(KeyCode.Keypad0))
        {
            // 1000 is above ArmyAIManager's threshold of 10, so the AI stops acting.
            ArmyAIManager.period = 1000f;
        }
		// Easy Cpu (difficulty 1)
        if (Input.GetKeyDown(KeyCode.Alpha1) || Input.GetKeyDown(KeyCode.Keypad1))
        {
            // A lower period means more frequent AI moves: 8, 4 or 2 seconds. ArmyAIManager resets
            // its timer on these same keys.
            ArmyAIManager.period = 8f;
        }
		// Medium Cpu (difficulty 2)
        if (Input.GetKeyDown(KeyCode.Alpha2) || Input.GetKeyDown(KeyCode.Keypad2))
        {
			ArmyAIManager.period = 4f;
		}
		//Hard Cpu (difficulty 3)
        if (Input.GetKeyDown(KeyCode.Alpha3) || Input.GetKeyDown(KeyCode.Keypad3))
        {	
			ArmyAIManager.period = 2f;
        }
	}
}
