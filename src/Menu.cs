/*
 * Draws a Unity immediate-mode GUI menu over a full-screen background. It switches between a title
 * screen, a 16-slot level selector and a result panel using three bool flags. Start reads
 * PlayerPrefs keys that are written outside this class. OnGUI runs on every GUI event and checks
 * stegeselectorisopen before normalmenuisopen, so the selector or result view wins over the title
 * screen. A level button starts an async scene load and sets Loading, which makes OnGUI draw
 * progress text from the stored operation.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class DurakBilgilerinecek
{
	public GameObject Durak_İnecek;
	public GameObject Trigger;
	public GameObject[] Yolcunoktaları;
	public int beklenenyolcu;

}
public class menu : MonoBehaviour {

	public Texture2D KilitResmi;
	public Texture2D Background;
	public Texture2D busicon;
	public Texture2D Playgame;
	public AudioClip Sesarıza;
	public bool normalmenuisopen=true;
	public bool Loading;
	/// <summary>
	/// Scene names in slot order: slot p (0 to 15) loads Levellersıralı[p], so the array needs an
	/// entry for every slot that can be unlocked.
	/// </summary>
	public string[] Levellersıralı;
	/// <summary>
	/// Stays null until a level button is pressed, which is why OnGUI reads it only while Loading
	/// is true.
	/// </summary>
	private AsyncOperation async;
	public bool Gameoverreturn;
	public bool stegeselectorisopen;
	public GUIStyle stil;
	IEnumerator LoadALevel(string levelName)
	{
		Loading = true;
		async = Application.LoadLevelAsync(levelName); 
	
		yield return async;
		
	}
	/// <summary>
	/// Starts the load and returns at once; the scene switches by itself when the AsyncOperation
	/// finishes, because activation is allowed by default.
	/// </summary>
	void SyncLoadLevel(string levelName)
	{
		Loading = true;
		async = Application.LoadLevelAsync(levelName); 
		
		if (async.progress > 100) {		
			Load();
		}
		
	}
	IEnumerator Load()
	{
		yield return async;
	}
	void Start () {
		// Slot 1 is unlocked on every start; slot n unlocks only when key "lvldes"+n holds "1".
		PlayerPrefs.SetString ("lvldes1","1");
		// A "1" here means the player has returned from a played level. The flag is reset so that
		// the next launch opens the title screen.
		if (PlayerPrefs.GetString("Gameoverstage") == "1") {
			PlayerPrefs.SetString("Gameoverstage","0");
			Gameoverreturn = true;
			normalmenuisopen = false;
			stegeselectorisopen = true;
			GameObject.FindGameObjectWithTag("ReklamOgesi").GetComponent<AdmobVNTIS_Interstitial>().Reklamac();
		}
	}
	
	// Update is called once per frame
	void Update () {
		// GetKey is true on every frame the key is held, and each of those frames resets the view
		// to the title screen.
		if (Application.platform == RuntimePlatform.Android && Input.GetKey(KeyCode.Escape)) {
			normalmenuisopen = true;
			stegeselectorisopen = false;
			Gameoverreturn = false;
			
		}
	}
	void OnGUI()
	{
		GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), Background);
		if (Loading) {
			// progress runs from 0 to 1, so multiplying by 100 and cutting at the dot gives a
			// whole percent: 0.456 becomes "45.6", then "45".
			string Yuklemeyazısı ="Game Loading : 100/"+(async.progress*100).ToString().Split('.')[0];
			GUI.Label(new Rect(Screen.width/4f,Screen.height/4f,Screen.width/2,Screen.height/6), Yuklemeyazısı, stil);
		}
		if (stegeselectorisopen) {
			if (Gameoverreturn ) {
				// "0" shows the game-over text; any other value shows the level-complete panel.
				if(PlayerPrefs.GetString ("Gamesuc")=="0")
				{
					if(PlayerPrefs.GetString ("Gametimeend")=="1")
					{
						GUI.Label(new Rect(Screen.width/4f,Screen.height/3f,Screen.width/2,Screen.height/6), "Game Over Time's up ", stil);
					}else
						GUI.Label(new Rect(Screen.width/4f,Screen.height/3f,Screen.width/2,Screen.height/6), "Game Over You Crashed" , stil);
					
					if(GUI.Button(new Rect(Screen.width/4,Screen.height/2f,Screen.width/4,Screen.height/6), "Close"))
					{
						Gameoverreturn=false;					}
					if(GUI.Button(new Rect(Screen.width/4*2,Screen.height/2f,Screen.width/4,Screen.height/6), "Restart"))
					{
						
						Application.LoadLevel(PlayerPrefs.GetString ("Gamerestartlevel"));				
					}
				}else{ 
					GUI.Label(new Rect(Screen.width/4f,Screen.height/3f,Screen.width/2,Screen.height/6), "Level complete", stil);
					if(GUI.Button(new Rect(Screen.width/4,Screen.height/2f,Screen.width/4,Screen.height/6), "Close"))
					{
						Gameoverreturn=false;	
					}
					// The "Level 16" scene gets Restart Game instead of Next Level, and that
					// button reloads the stored restart scene.
					if(PlayerPrefs.GetString("Gamerestartlevel")!="Level 16"){
						if(GUI.Button(new Rect(Screen.width/4*2,Screen.height/2f,Screen.width/4,Screen.height/6), "Next Level"))
						{
							
							Application.LoadLevel(PlayerPrefs.GetString ("nextlevel"));			
						}
				}else if(GUI.Button(new Rect(Screen.width/4*2,Screen.height/2f,Screen.width/4,Screen.height/6), "Restart Game"))
						{							
							Application.LoadLevel(PlayerPrefs.GetString ("Gamerestartlevel"));				
						}					
				}
			}else{
				// p counts slots row by row, so p = i*8 + j. For example, the first button of the
				// second row is slot 8 and reads key "lvldes9".
				int p=0;
				for(int i=0;i<2;i++)
					for(int j=0;j<8;j++)
				{			
				if (PlayerPrefs.GetString("lvldes" + (p+1))=="1")
				{
					if(GUI.Button(new Rect(Screen.width/10+(j*Screen.width/10),Screen.height/3+(i*Screen.height/6f),Screen.width/10,Screen.height/6),Playgame))
					     {		
						SyncLoadLevel(Levellersıralı[p]);
					}
				}else
					if(GUI.Button(new Rect(Screen.width/10+(j*Screen.width/10),Screen.height/3+(i*Screen.height/6f),Screen.width/10,Screen.height/6),KilitResmi))
					{							
						// A locked slot plays the error clip through this object's AudioSource and
						// vibrates the device.
						audio.PlayOneShot(Sesarıza);
						Handheld.Vibrate(); 
					}
					p++;
				}
			}
		} else if (normalmenuisopen) {
			GUI.DrawTexture(new Rect(Screen.width/1.6f,Screen.height/3.5f,Screen.width/3,Screen.height/2), busicon);
			GUI.Label(new Rect(Screen.width/9f,Screen.height/3.5f,Screen.width/2,Screen.height/6), "Bus Smilator Game", stil);
			if (GUI.Button (new Rect (Screen.width/10, Screen.height/2.6f, Screen.width/2, Screen.height/6), "Play Levels")) {
				stegeselectorisopen=true;
				normalmenuisopen=false;
			}	
			if(GUI.Button(new Rect(Screen.width/10,Screen.height/1.7f,Screen.width/6,Screen.height/6), "Low Quality"))
			{
				// Indices 0, 1 and 2 select the first three entries of the project's Quality
				// settings list.
				QualitySettings.SetQualityLevel (0);
			}	
			if(GUI.Button(new Rect(Screen.width/10+(Screen.width/6),Screen.height/1.7f,Screen.width/6,Screen.height/6), "Medium Quality"))
			{
				QualitySettings.SetQualityLevel (1);
			}		
			if(GUI.Button(new Rect(Screen.width/10+(Screen.width/6*2),Screen.height/1.7f,Screen.width/6,Screen.height/6), "High Quality"))
			{
				QualitySettings.SetQualityLevel (2);
			}
		}

	}
}
