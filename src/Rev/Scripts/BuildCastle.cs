using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One castle per Revolutionary province, costing 50 gold.
/// </summary>
public class BuildCastle : MonoBehaviour
{
	//declaration of the button
	public Button yourButton;
	//the x and z position of the selected province
	Transform province;
	//declaration of the castle counter
	private int castles;
	private string faction;
	public Transform castleImg;
	public Sprite castle0;
	public Sprite castle1;
	public GameObject CastlePrice1;
	public GameObject CastlePrice2;

	// Start is called before the first frame update
	void Start()
	{
		// Calls the TaskOnClick method when you click the Button
		yourButton.GetComponent<Button>().onClick.AddListener(TaskOnClick);
	}

	// Update is called once per frame
	void Update()
	{
		//recognise the castle count and which faction is the selected province in
		if(ProvinceSelectionManager.provinceSelectedReference != null){
			// Refreshed every frame from the selected province; with nothing selected, the last
			// values are kept.
			castles = ProvinceSelectionManager.provinceSelectedReference.GetComponent<ProvinceInfo>().castles;
			faction = ProvinceSelectionManager.provinceSelectedReference.GetComponent<ProvinceInfo>().provinceFaction;
		}
		// if selected province is in revolutonaries the player can buy a castle
		if(faction == "Revolutionary"){
			gameObject.GetComponent<Button>().interactable = true;
		}
		//the player cannot buy a castle in monarchist provinces
		if(faction == "Monarchist"){
			gameObject.GetComponent<Button>().interactable = false;
		}

		//changes the castle sprite depending on how many castles the province has
		if(castles == 0){
			castleImg.GetComponent<Image>().sprite = castle0;
			CastlePrice1.SetActive(true);
			CastlePrice2.SetActive(true);
		}
		if(castles == 1){
			castleImg.GetComponent<Image>().sprite = castle1;
			CastlePrice1.SetActive(false);
			CastlePrice2.SetActive(false);

		}
	}

	//button activity
	void TaskOnClick()
	{
		//will recognise how much castles the province has
		castles = ProvinceSelectionManager.provinceSelectedReference.GetComponent<ProvinceInfo>().castles;
		// checks if the territory has no castle yet (max 1) and if the player has enough money, If yes, then it will add a castle
		// to the province's counter and subtract 50 Gold from the player's resources
		if(castles < 1 && GoldCounter.gold >= 50 && faction == "Revolutionary"){
			// GoldCounter counts this castle on the next frame, worth 2 gold/s.
			ProvinceSelectionManager.provinceSelectedReference.GetComponent<ProvinceInfo>().castles += 1;
			GoldCounter.gold -= 50;
		}

	}
}
