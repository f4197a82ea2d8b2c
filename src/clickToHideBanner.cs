using UnityEngine;


public class clickToHideBanner : MonoBehaviour
{
	private AdmobVNTIS admobObject;

	// Use this for initialization
	void Start ()
	{
		// Needs an object named AdmobVNTISObject in the scene, or this throws.
		admobObject = (AdmobVNTIS)GameObject.Find ("AdmobVNTISObject").GetComponent ("AdmobVNTIS");
	}

	void OnMouseDown ()
	{
		// calling our simple method to hide our banner!
		admobObject.hideBanner ();
	}
}
