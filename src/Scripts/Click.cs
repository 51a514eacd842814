/*
 * Holds a shared static click counter and a per-object selection flag.
 */
using UnityEngine;

public class Click : MonoBehaviour
{
	private ProvinceInfo provinceInfo;
	public static int clickFlutter = 0;
	public bool provinceIsSelected = false;
}
