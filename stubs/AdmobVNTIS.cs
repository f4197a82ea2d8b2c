// Stand-in for the ad plugin (not the plugin): it shows no ads, keeps what it was told and prints a line a call.
using System.Linq;
using UnityEngine;

public class AdmobVNTIS : MonoBehaviour
{
	public enum Rules { ALIGN_PARENT_BOTTOM, ALIGN_PARENT_LEFT, CENTER_VERTICAL }
	public bool bannerShown;
	public float marginX, marginY;
	public Rules[] rules = new Rules[0];
	public void showBanner() { bannerShown = true; Engine.Log("ad: banner shown"); }
	public void hideBanner() { bannerShown = false; Engine.Log("ad: banner hidden"); }
	public void setMargins(float x, float y) { marginX = x; marginY = y; Engine.Log($"ad: banner margins {x} {y}"); }
	public void setRules(Rules[] given, int count) { rules = given.Take(count).ToArray(); Engine.Log("ad: banner rules " + string.Join(" ", rules)); }
}

public class AdmobVNTIS_Interstitial : MonoBehaviour
{
	public int shown;
	public void showInterstitial() { shown++; Engine.Log("ad: interstitial shown"); }
	public void Reklamac() => showInterstitial();
}
