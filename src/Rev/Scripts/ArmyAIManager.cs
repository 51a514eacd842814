/*
 * Moves an enemy army on a timer. Every period seconds it picks a random child of the france
 * object and tags that province for the monarchist army, and each frame it eases the army toward
 * the chosen province through the shared static selections. WinCondition sets period from the 0–3
 * keys.
 */
using UnityEngine;

public class ArmyAIManager : MonoBehaviour
{
	[SerializeField] private string SelectableTag = "ArmyEnemy";
	[SerializeField] private string SelectableTagProvince = "Province";
	[SerializeField] private GameObject enemyArmy;
	public static Transform selectionNewArmy;
	public static Transform selectionNewProvince;
	[SerializeField] private GameObject france;

	[SerializeField] private float lerptime;
	private float nextActionTime = 10.0f;
	public float period;

	// Start is called before the first frame update
	void Start()
	{
		nextActionTime = Time.time;
	}

	// Update is called once per frame
	void Update()
	{
		//action when pressing the number keys "0" to "3"
		if (Input.GetKeyDown(KeyCode.Alpha0) || Input.GetKeyDown(KeyCode.Keypad0) || Input.GetKeyDown(KeyCode.Alpha1) || Input.GetKeyDown(KeyCode.Keypad1) ||
			Input.GetKeyDown(KeyCode.Alpha2) || Input.GetKeyDown(KeyCode.Keypad2) || Input.GetKeyDown(KeyCode.Alpha3) || Input.GetKeyDown(KeyCode.Keypad3))
		{
			// Resetting to now makes the next frame pick at once, then spaces later picks by the
			// new period, even if an old period such as 1000 had pushed the next pick far ahead.
			nextActionTime = Time.time;
		}

		// A period of 10 or more disables picking. With period 4 and a start at 0, picks happen
		// just after 0, 4, 8 and so on.
		if (Time.time > nextActionTime && period < 10f)
		{
			nextActionTime += period;
			// execute block of code here
			if (enemyArmy.CompareTag(SelectableTag))
			{
				ArmyMovement movement = enemyArmy.GetComponent<ArmyMovement>();

				if (movement != null)
				{
					selectionNewArmy = movement.transform;
				}
			}
			// The integer Random.Range excludes its upper bound, so the index runs from 0 to
			// childCount-1. A drawn child without the province tag just skips this tick.
			int provinceIndex = Random.Range(0, france.transform.childCount);
			Transform province = france.transform.GetChild(provinceIndex);
			if (province.CompareTag(SelectableTagProvince))
			{
				Position position = province.GetComponentInChildren<Position>();
				ProvinceInfo provinceInfo = province.GetComponent<ProvinceInfo>();


				if (position != null)
				{
					selectionNewProvince = position.transform;
					// ProvinceInfo turns this marker into the Monarchist faction on its next
					// update, before the army arrives.
					provinceInfo.armyOnProvince = "ArmyMon";
				}
			}
		}
		if (selectionNewArmy != null && selectionNewProvince != null)
		{
			// Each frame covers a fraction of the remaining distance, so the army slows as it
			// nears; for example, lerptime 2 at 60 fps gives about 3.3%. The 1.5 lifts it above
			// the tile.
			selectionNewArmy.position = Vector3.Lerp(selectionNewArmy.transform.position, new Vector3(selectionNewProvince.transform.position.x,
			selectionNewProvince.transform.position.y + 1.5f, selectionNewProvince.transform.position.z), lerptime * Time.deltaTime);

		}
	}
}
