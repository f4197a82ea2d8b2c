using UnityEngine;

public class clickToShowMargin : MonoBehaviour
{
	private AdmobVNTIS admobObject;

	// Use this for initialization
	void Start ()
	{
		admobObject = (AdmobVNTIS)GameObject.Find ("AdmobVNTISObject").GetComponent ("AdmobVNTIS");

	}

	/// <summary>
	/// Each click passes the same fixed margins, 0.3 and 0.3.
	/// </summary>
	void OnMouseDown ()
	{
		//adjusting the banner's margins from coded sample!
		admobObject.setMargins (.3f, 0.3f);
	}
}
