/*
 * On click, aligns the AdmobVNTIS banner, found by object name, to the left edge and vertical
 * centre; the 2 passed equals the array length.
 */
using UnityEngine;

public class clickToShowRules : MonoBehaviour
{
	private AdmobVNTIS admobObject;

	// Use this for initialization
	void Start ()
	{
		admobObject = (AdmobVNTIS)GameObject.Find ("AdmobVNTISObject").GetComponent ("AdmobVNTIS");
	}

	void OnMouseDown ()
	{
		AdmobVNTIS.Rules[] rulesX = new AdmobVNTIS.Rules[2] {
			AdmobVNTIS.Rules.ALIGN_PARENT_LEFT,
			AdmobVNTIS.Rules.CENTER_VERTICAL
		}; 
		admobObject.setRules (rulesX, 2); 
	}
}
