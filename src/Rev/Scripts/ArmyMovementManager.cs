using System.Security.Policy;
using UnityEngine;

/// <summary>
/// Left click selects an object tagged Army; right click on a province spends 10 gold to send that
/// army there.
/// </summary>
public class ArmyMovementManager : MonoBehaviour
{
	[SerializeField] private string SelectableTag = "Army";
	[SerializeField] private string SelectableTagProvince = "Province";
	[SerializeField] private Transform _selection;
	public static Transform selectionNewArmy;
	public static Transform selectionNewProvince;
	public Transform selectionOld;
	public TextProvinceInfo textProvinceInfo;
	public GameObject LeftMenu;

	[SerializeField] private float lerptime;
	private RectTransform rectTransform;
	public float UICardPosX;
	public float UICardPosY;

	// the army that got clicked
	private Transform armySelected;

	//Castle buttons
	public GameObject CastleButton1;
	public GameObject CastleButton2;

	// the button park army button
	public GameObject MoveButton;

	// Start is called before the first frame update
	void Start()
	{
		rectTransform = LeftMenu.GetComponent<RectTransform>();
	}

	// Update is called once per frame
	void Update()
	{
		// detects if you click on a the map
		//if you click in an empty space the text below the map will be empty
		if (Input.GetMouseButtonDown(0))
		{

			Ray clickRay = Camera.main.ScreenPointToRay(Input.mousePosition);

			// A new left click drops the current selection first; the card slides down 200 only if
			// the click hits nothing.
			if (_selection != null)
			{
				// declaring where the player's click is at (ray)

				ArmyMovement ArmyScript = _selection.GetComponent<ArmyMovement>();
				selectionOld = ArmyScript.transform;
				//click check
				if (!Physics.Raycast(clickRay, out var hit))
				{
					textProvinceInfo.displayTextProvinceInfo("", "", "army");
					rectTransform.anchoredPosition = new Vector2(UICardPosX, UICardPosY - 200);
					CastleButton1.SetActive(false);
					CastleButton2.SetActive(false);
					MoveButton.SetActive(true);

				}
				selectionNewArmy = null;
				_selection = null;


			}

			// The ray is cast again, so clicking another army reselects it within the same click.
			if (Physics.Raycast(clickRay, out var hit2))
			{
				armySelected = hit2.transform;
				if (armySelected.CompareTag(SelectableTag))
				{
					ArmyMovement Army = armySelected.GetComponent<ArmyMovement>();
					// Looked up by name on each selection, so the scene must contain an object
					// named TextProvinceInfo.
					textProvinceInfo = GameObject.Find("TextProvinceInfo").GetComponent<TextProvinceInfo>();
					textProvinceInfo.displayTextProvinceInfo("", "", "army");

					CastleButton1.SetActive(false);
					CastleButton2.SetActive(false);
					MoveButton.SetActive(true);


						// Raises the card to its full position while an army is selected.
						rectTransform.anchoredPosition = new Vector2(UICardPosX, UICardPosY);
					if (Army != null)
					{
						selectionNewArmy = Army.transform;
					}
					_selection = armySelected;
					// the first army selected has no old selection yet
					if (selectionOld == null)
					{
						selectionOld = armySelected;
					}
				}
			}
		}

		if (Input.GetMouseButtonDown(1))
		{
			Ray clickRay = Camera.main.ScreenPointToRay(Input.mousePosition);
			if (_selection != null)
			{
				// declaring where the player's click is at (ray)
				if (Physics.Raycast(clickRay, out var hit3))
				{
					// retrieves the object that got clicked
					Transform provinceSelected = hit3.transform;
					if (provinceSelected.CompareTag(SelectableTagProvince))
					{
						// checks if the object scanned has position script and province script
						Position position = provinceSelected.GetComponentInChildren<Position>();
						ProvinceInfo provinceInfo = provinceSelected.GetComponent<ProvinceInfo>();


						// Each order costs 10 gold; with less gold the right click is ignored.
						if (position != null && GoldCounter.gold >= 10f)
						{
							GoldCounter.gold -= 10f;
							selectionNewProvince = position.transform;
							// ProvinceInfo.Update reads this tag and turns the province
							// Revolutionary.
							provinceInfo.armyOnProvince = "ArmyRev";
						}
					}
				}
			}
		}
		if (selectionOld != selectionNewArmy || _selection == selectionOld)
		{

			if (selectionNewArmy != null && selectionNewProvince != null)
			{
				// Eases the army toward a point 1.5 above the chosen province.
				selectionNewArmy.position = Vector3.Lerp(selectionNewArmy.transform.position, new Vector3(selectionNewProvince.transform.position.x,
				selectionNewProvince.transform.position.y + 1.5f, selectionNewProvince.transform.position.z), lerptime * Time.deltaTime);

			}
		}


		if (_selection != selectionOld)
		{
			// Restores scale 1 on the previous army whenever the selection has changed.
			selectionOld.localScale = new Vector3(1, 1, 1);
		}

		if (selectionOld != selectionNewArmy || _selection == selectionOld)
		{
			// makes army unit bigger when selected
			if (selectionNewArmy != null)
			{
				// Selected army is drawn at 1.1 scale.
				selectionOld.localScale = new Vector3(1.1f, 1.1f, 1.1f);
			}
		}

		if (selectionOld != selectionNewArmy && selectionNewProvince != null)
		{
			// The previous army snaps to 1 above the target province instead of easing.
			selectionOld.position = new Vector3(selectionNewProvince.transform.position.x,
			selectionNewProvince.transform.position.y + 1, selectionNewProvince.transform.position.z);
		}
	}
}
