using UnityEngine;

public class clickToShowBanner : MonoBehaviour
{
	
	private AdmobVNTIS admobObject;

	// Use this for initialization
	void Start ()
	{
		admobObject = (AdmobVNTIS)GameObject.Find ("AdmobVNTISObject").GetComponent ("AdmobVNTIS");
	}

	void OnMouseDown ()
	{
		// calling our simple method to show our banner!!!
		admobObject.showBanner ();
		// Shows 30% of the screen size; at 800x480 this reads 240 144.
		guiText.text=(0.3 * Screen.width) + " " + (0.3 * Screen.height);
	}
}
