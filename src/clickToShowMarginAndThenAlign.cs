using UnityEngine;

public class clickToShowMarginAndThenAlign : MonoBehaviour
{
	private AdmobVNTIS admobObject;

	// Use this for initialization
	void Start ()
	{
		admobObject = (AdmobVNTIS)GameObject.Find ("AdmobVNTISObject").GetComponent ("AdmobVNTIS");
	}

	void OnMouseDown ()
	{
		// adjusting the grids margins to place banner at the lower part . . .
		admobObject.setMargins (.1f, 0);

		// The setRules count matches the array length; keep both in step when adding rules.
		AdmobVNTIS.Rules[] rulesX = new AdmobVNTIS.Rules[1] { AdmobVNTIS.Rules.ALIGN_PARENT_BOTTOM };
		admobObject.setRules (rulesX, 1);
	}
}
