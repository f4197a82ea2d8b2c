/*
 * Shows an interstitial ad as soon as this object is clicked, using the AdmobVNTIS_Interstitial
 * component found by object name.
 */
using UnityEngine; 
 
public class clicktoloadinterstitial : MonoBehaviour 
{ 
	private AdmobVNTIS_Interstitial admobObject; 
	// Use this for initialization 
	void Start () 
	{ 
		admobObject = (AdmobVNTIS_Interstitial)GameObject.Find ("AdmobVNTISInterstitialObject").GetComponent ("AdmobVNTIS_Interstitial"); 
	} 
	 
	void OnMouseDown () 
	{ 
		//show interstitial immediately . . . 
		admobObject.showInterstitial (); 

	} 
} 
