using UnityEngine;

/// <summary>
/// A left click raises the clicked province to y=1 and lowers the previous one to 0, then shows its
/// info on the UI card.
/// </summary>
public class ProvinceSelectionManager : MonoBehaviour
{
	//the tag of the object
	[SerializeField] private string SelectableTag = "Province";
	//declares the object to do actions to
	[SerializeField] private Transform _selection;
	//shows the new province selected
	public static Transform selectionNew;
	public static Transform selectionNewChild;
	//the old province selected
	public Transform selectionOld;
	//the province name in text for the bottom UI
	public TextProvinceInfo textProvinceInfo;
	public GameObject LeftMenu;
	//the lerp speed
	[SerializeField] private float lerptime;
	// the UI card that appears when clicking on a province
	private RectTransform rectTransform;
	public float UICardPosX;
	public float UICardPosY;
	// the province that got clicked
	[SerializeField] private Transform provinceSelected;
	public static Transform provinceSelectedReference;
	[SerializeField] private Transform provinceSelectedReferenceHelper;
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
		// Mirrors the static reference into a serialized field so it shows in the Inspector.
		provinceSelectedReferenceHelper = provinceSelectedReference;
		// canceling effect for previously clicked province if the player clicks on another province
		if(selectionOld.position.y <= 0 || selectionOld == selectionNew || provinceSelected.tag == "UI")
		{
			// detects if you click on a the map
			//if you click in an empty space the text below the map will be empty
			if (Input.GetMouseButtonDown(0))
			{

				// Clicks are handled only after the old province has settled at y<=0, or if it is
				// the current selection, or if the last hit was tagged UI.
				Ray clickRay = Camera.main.ScreenPointToRay(Input.mousePosition);
				// The current selection becomes selectionOld, and from then on it sinks back to 0.
				if (_selection != null)
				{
					//cancelling effect for the old province
					ProvinceInfo province = _selection.GetComponent<ProvinceInfo>();
					selectionOld = province.transform;
					//click check
					if (!Physics.Raycast(clickRay, out var hit))
					{
						textProvinceInfo.displayTextProvinceInfo("", "", "province");
						rectTransform.anchoredPosition = new Vector2(UICardPosX, UICardPosY - 200);
						CastleButton1.SetActive(true);
						CastleButton2.SetActive(true);
						MoveButton.SetActive(false);	

					}

					selectionNew = null;
					_selection = null;

				}

				// here we cancel the effect for the previously clicked province if we click on a non-selectable place
				if (_selection != null)
				{
					if (!Physics.Raycast(clickRay, out var hit2))
					{
						textProvinceInfo.displayTextProvinceInfo("", "", "province");
						rectTransform.anchoredPosition = new Vector2(UICardPosX, UICardPosY - 200);
						CastleButton1.SetActive(true);
						CastleButton2.SetActive(true);
						MoveButton.SetActive(false);	

					}
				}

				// declaring where the player's click is at (ray)
				if (Physics.Raycast(clickRay, out var hit3))
				{
					// retrieves the object that got clicked
					provinceSelected = hit3.transform;
					// Province objects need ProvinceInfo and a Position child; both are
					// dereferenced here.
					if (provinceSelected.CompareTag(SelectableTag))
					{
						// checks if the object scanned has position script and province script
						ProvinceInfo provinceInfo = provinceSelected.GetComponent<ProvinceInfo>();
						Position position = provinceSelected.GetComponentInChildren<Position>();
						textProvinceInfo = GameObject.Find("TextProvinceInfo").GetComponent<TextProvinceInfo>();
						textProvinceInfo.displayTextProvinceInfo(provinceInfo.provinceName, provinceInfo.provinceFaction, "province");
						rectTransform.anchoredPosition = new Vector2(UICardPosX, UICardPosY);
						CastleButton1.SetActive(true);
						CastleButton2.SetActive(true);
						MoveButton.SetActive(false);	
						// remembers the clicked province as the new selection
						if (provinceInfo != null)
						{
							// BuildCastle reads this static to find the province to build on.
							provinceSelectedReference = provinceSelected;
							selectionNew = provinceInfo.transform;
							selectionNewChild = position.transform;
						}
						_selection = provinceSelected;
					}
				}
			}
		}
		if(selectionOld != selectionNew || _selection == selectionOld)
		{
			// the move up effect of the province you clicked on
			if (selectionNew != null)
			{
				// Example: with lerptime*deltaTime at 0.1, each frame closes 10% of the remaining
				// gap to y=1.
				selectionNew.position = Vector3.Lerp(selectionNew.transform.position, new Vector3(selectionNew.transform.position.x, 1,
				selectionNew.transform.position.z), lerptime * Time.deltaTime);
			}
		}
		// canceling the move up effect with Vector3.Lerp (lerptime makes the movement smoother, it's a float)
		if (_selection != selectionOld)
		{
			// A hit tagged UI leaves the old province raised.
			if(provinceSelected.tag == "UI"){}
			else{
			selectionOld.position = Vector3.Lerp(selectionOld.transform.position, new Vector3(selectionOld.transform.position.x, 0,
				selectionOld.transform.position.z), lerptime * Time.deltaTime);}
		}
		// for better visibility, after this selectionOld.position.y <= 0 has to be true
		// in some cases, this code line will not work without the "< 0.1"
		if(selectionOld.position.y <= 0.1 && _selection != selectionOld){
			// Lerp never reaches 0 exactly, so below 0.1 it snaps to 0, which reopens the click
			// gate.
			selectionOld.position = new Vector3(selectionOld.transform.position.x, 0, selectionOld.transform.position.z);
		}

	}
}
