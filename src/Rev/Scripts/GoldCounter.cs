using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

/// <summary>
/// Static gold is shared by every script and isn't reset when the scene reloads.
/// </summary>
public class GoldCounter : MonoBehaviour
{
	//every castle of revolutionaries gets 2 gold every second
	public static float gold = 0;
	string[] frenchChildren = new string[24];
	//gold earned per second, 2 for each revolutionary castle
	public float goldPerSecond = 0f;
	//checks the tile of the province to have proper goldcount
	[SerializeField] private GameObject france;
	public int revCastleCount = 0;

	

	// Every second this will increase the gold as long as the scene is loaded
	IEnumerator EverySecond()
	{
		//The loop runs every second the current scene is loaded
		while (true)
		{
			gold += goldPerSecond;

			// Rounds to one decimal, e.g. 12.349 becomes 12.3.
			gold = Mathf.Round(gold*10f)/10f;


			// The coroutine stops when this object is disabled or destroyed.
			yield return new WaitForSeconds(1);
		}
	}

	void Start()
	{
		StartCoroutine("EverySecond");
	}

	void Update()
	{
		//displays the gold count
		GetComponent<TextMeshProUGUI>().text = gold + "\n" + goldPerSecond + "/s";
	
		//updates how much castles revolutionaries have
		for(int i = 0; i < 24; i++){
			frenchChildren[i]=france.transform.GetChild(i).GetComponent<ProvinceInfo>().provinceFaction;
		}
		revCastleCount = 0;
		for (int i = 0; i < 24; i++){
			if(france.transform.GetChild(i).GetComponent<ProvinceInfo>().provinceFaction == "Revolutionary" &&
			france.transform.GetChild(i).GetComponent<ProvinceInfo>().castles == 1){
			revCastleCount += 1;			
			}
		}
		// Example: 3 Revolutionary castles give 6 gold/s.
		goldPerSecond = revCastleCount * 2f;
	}
}
