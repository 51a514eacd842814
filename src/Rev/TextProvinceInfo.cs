/*
 * Writes a province's name and faction, or just Army, into the Text of the scene object named
 * TextProvinceInfo.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextProvinceInfo : MonoBehaviour
{
	//two variables to log the text to be outputed
	public void displayTextProvinceInfo (string displayTextProvinceInfoProvinceName, string displayTextProvinceInfoProvinceFaction, string type){
		// Any other type leaves the text unchanged.
		if(type == "province"){
			string message =
			displayTextProvinceInfoProvinceName + "\n" +
			"Faction : " + displayTextProvinceInfoProvinceFaction;
			GameObject.Find("TextProvinceInfo").GetComponent<Text>().text = message;
		}
		if(type == "army"){
			string message =
			"Army" + "\n";
			GameObject.Find("TextProvinceInfo").GetComponent<Text>().text = message;
		}

    }


}
