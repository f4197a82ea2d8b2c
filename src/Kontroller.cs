/*
 * Controls the player vehicle through on-screen touch buttons and an automatic gearbox.
 * FixedUpdate measures speed from front wheel rpm, shifts gears against the Vitesler limits and
 * sets the engine pitch. Update resets torque each frame to an idle or boarding brake, then
 * applies gas, reverse or brake only while a touch rests on the matching button. Binisvar and the
 * mission counters are read from Oyun_Normal_Tasıma on the same object. OnGUI draws the pause
 * menu, the HUD and the reverse toggle.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Kontroller : MonoBehaviour {
	[HideInInspector]
	public float ang=0;
	
	
	
	[HideInInspector]
	public float Endüsükhız=0;
	[HideInInspector]
	public float Devamedenhız=0;
	public float Enyuksekhız = 50;
	public List<BilgiVitesler> Vitesler = new List<BilgiVitesler>();
	public int Vites = 1;
	public float MotorPower = 10;
	public bool stagegame = true;
	public GameObject Breaker_model_obj;
	public AudioClip Frenses;
	public AudioClip gerivitesesi;



	
	public Transform Ontekersag;
	public Transform Ontekersol;
	public Transform arkatekersag;
	public Transform arkatekersol;
	public WheelCollider Ontekersagcol;
	public WheelCollider Ontekersolcol;
	public WheelCollider arkatekersagcol;
	public WheelCollider arkatekersolcol;
	public GameObject FrenLambasısag;
	public GameObject Frenlambasısol;


	public Texture2D Peopleicon;
	public Texture2D Pausebutton;
	public Texture2D Playbutton;
	public Texture2D Background;
	public Texture2D MenuButton;
	public Texture2D GamePausedText;
	public bool pause;
	private float Pitch;
	private bool Frensescalıyor;
	public GameObject Gas_Model;
	public GameObject Breaker_Model;
	public Texture2D vitesileriresim;
	public Texture2D vitesgeriresim;
	[HideInInspector]
	public bool gerivites = false;
	public GUIStyle Stil;
	public GUIStyle stil2;

	// Use this for initialization
	void Start () {
		// centerOfMass is a struct value, so it is copied, changed and assigned back.
		Vector3 Kütlemerkezi = rigidbody.centerOfMass;
		Kütlemerkezi.y =  -2;
		rigidbody.centerOfMass = Kütlemerkezi;
			// Araba Pozisyonunu dengeleniyor.
	}
	
	void FixedUpdate () 
	{

		// Buttons are resized every physics step to a share of the screen: on 1920x1080 the brake
		// is 192x216 and the gas 192x360 pixels, both on the bottom edge.
		Breaker_Model.guiTexture.pixelInset = new Rect(Breaker_Model.guiTexture.pixelInset.left,0,(Screen.width / 10),(Screen.height / 5));
		Gas_Model.guiTexture.pixelInset = new Rect(Gas_Model.guiTexture.pixelInset.left,0,(Screen.width / 10),(Screen.height / 3));
		// Integer division: (1920+1080)/39 gives 76.
		Stil.fontSize = (Screen.width + Screen.height) / 39;
		stil2.fontSize = (Screen.width + Screen.height) / 39;

		
	
		

	

		
		// Same km/h estimate as the traffic cars, rounded so the gear and HUD checks compare whole
		// numbers.
		Devamedenhız = 6 * Ontekersagcol.radius*Ontekersagcol.rpm *60 / 1000;

		Devamedenhız = Mathf.Round(Devamedenhız);

		// Shifts at most one gear per physics step. The new limits come from the Vitesler entry
		// whose list index equals Vites, so a gear with no entry keeps the previous limits.
		if(Devamedenhız >= Enyuksekhız)
		{
			if(Vites < 4)
			{
				Vites++;
				for(int x =0; x < Vitesler.Count; x++)
				{
					if(Vites == x)
					{
						Enyuksekhız = Vitesler[x].maxvalue;
						Endüsükhız = Vitesler[x].Minvalue;
						break;
					}
				}
			}
		}
		else if(Devamedenhız < Endüsükhız)
		{
			// Downshift mirrors the upshift and stops at gear 0.
			if(Vites > 0)
			{
				Vites--;
				for(int x=0; x < Vitesler.Count; x++)
				{
					if(Vites == x)
					{
						Endüsükhız = Vitesler[x].Minvalue;
						Enyuksekhız = Vitesler[x].maxvalue;
						break;
					}
				}
			}
		}


		// Maps speed within the current gear onto a pitch of 1 to 2: with limits 20 and 50, a
		// speed of 35 gives 1.5.
		Pitch = ((Devamedenhız - Endüsükhız) / (Enyuksekhız - Endüsükhız)) + 1f;
		audio.pitch = Pitch;

	
		
		
		
		
		// All four meshes follow the rear right collider's rpm: 120 rpm turns them 360 degrees per
		// second.
		arkatekersag.Rotate((arkatekersagcol.rpm/120)*360*Time.deltaTime, 0, 0);
		arkatekersol.Rotate((arkatekersagcol.rpm/120)*360*Time.deltaTime, 0, 0);
		Ontekersag.Rotate((arkatekersagcol.rpm/120)*360*Time.deltaTime, 0, 0);
		Ontekersol.Rotate((arkatekersagcol.rpm/120)*360*Time.deltaTime, 0, 0);
	}
	void Update () {

	
		// timeScale 0 stops FixedUpdate and deltaTime-based motion; disabling the main camera's
		// listener silences all audio while paused.
		if(pause == true)//oyun durdurulduğunda
		{
			Time.timeScale = 0;

			((AudioListener)Camera.main.GetComponent("AudioListener")).enabled = false;
		}
		else
		{
			Time.timeScale = 1;
		
			((AudioListener)Camera.main.GetComponent("AudioListener")).enabled = true;
		}

		// Brake sound needs more than the idle brake of MotorPower/3 and speed above 40, and starts
		// once a braking, not every frame. A looping reverse clip is not stopped here.
		if(arkatekersagcol.brakeTorque > MotorPower/3 && Devamedenhız > 40) //Frene basıldığı anlardaki frenleme sesi.
		{
			// brakeTorque is read before this frame's reset below, so it reflects last frame's
			// input, including the 300 set at stops.
			if(Frensescalıyor == false)
			{
				Breaker_model_obj.audio.PlayOneShot(Frenses);
			}
			Frensescalıyor = true;
		}
		else
		{
			Frensescalıyor = false;
			if(Breaker_model_obj.audio.clip != gerivitesesi)
			{
				Breaker_model_obj.audio.Stop();
			}
		}

	


		// Motor torque is cleared every frame, so the car only accelerates while a gas touch
		// holds. Boarding holds the brake at three times MotorPower; otherwise a light
		// MotorPower/3 drag applies.
		if(GetComponent<Oyun_Normal_Tasıma>().Binisvar == true)
		{
			arkatekersagcol.motorTorque = 0;
			arkatekersolcol.motorTorque = 0;
			arkatekersagcol.brakeTorque = MotorPower * 3;
			arkatekersolcol.brakeTorque = MotorPower * 3;
		}
		else 
		{
			arkatekersagcol.motorTorque = 0;
			arkatekersolcol.motorTorque = 0;
			arkatekersagcol.brakeTorque = MotorPower / 3;
			arkatekersolcol.brakeTorque = MotorPower / 3;
		}

		// Each touch overwrites the torques, so when touches hit both buttons the one handled last
		// wins; within a single touch the brake check runs after the gas check.
		for (int i = 0; i < Input.touchCount; ++i) {
			Touch touch = Input.GetTouch(i);

			// Gas is ignored while passengers board or leave.
			if (Gas_Model.guiTexture.HitTest(touch.position) && GetComponent<Oyun_Normal_Tasıma>().Binisvar == false) 
			{
				if(gerivites == true)
				{
					// Reverse pushes at half power until the speed reaches -50, then coasts.
					if(Devamedenhız > -50)
					{
						arkatekersagcol.brakeTorque = 0;
						arkatekersolcol.brakeTorque = 0;
						arkatekersagcol.motorTorque = -MotorPower/2;
						arkatekersolcol.motorTorque = -MotorPower/2;
					}
					else 
					{
						arkatekersagcol.brakeTorque = 0;
						arkatekersolcol.brakeTorque = 0;
						arkatekersagcol.motorTorque = 0;
						arkatekersolcol.motorTorque = 0;
					}
				}
				else
				{
					// Forward drive cuts out at the current gear's maximum. This indexes Vitesler
					// by Vites, so the list needs an entry for every gear from 0 to 4.
					if(Devamedenhız >= Vitesler[Vites].maxvalue) {
						arkatekersagcol.brakeTorque = 0;
						arkatekersolcol.brakeTorque = 0;
						arkatekersagcol.motorTorque = 0;
						arkatekersolcol.motorTorque = 0;
					}
					else {
						arkatekersagcol.brakeTorque = 0;
						arkatekersolcol.brakeTorque = 0;
						arkatekersagcol.motorTorque = MotorPower;
						arkatekersolcol.motorTorque = MotorPower;
					}
				}
					
				
			}

			if (Breaker_Model.guiTexture.HitTest(touch.position)) 
			{
				arkatekersagcol.motorTorque = 0;
				arkatekersolcol.motorTorque = 0;
				arkatekersagcol.brakeTorque = MotorPower * 2;
				arkatekersolcol.brakeTorque = MotorPower * 2;
			}
		}
	}
	/// <summary>
	/// Waits 1.3 seconds of scaled time, then moves up a gear and sets the pitch to 0 until the
	/// next FixedUpdate recomputes it.
	/// </summary>
	public IEnumerator Vitesat ()
	{
		yield return new WaitForSeconds(1.3f);
		Vites++;
		audio.pitch = 0;
	}
	void OnGUI() 
	{
		if(pause == false)
		{
			// The pause button fills the top right tenth of the screen. Pressing it also asks the
			// object tagged ReklamOgesi to show an interstitial.
			if(GUI.Button(new Rect(Screen.width-(Screen.width/10),0,(Screen.width / 10),(Screen.height / 5)),Pausebutton,GUIStyle.none))
			{
				pause = true;
				
				GameObject.FindGameObjectWithTag("ReklamOgesi").GetComponent<AdmobVNTIS_Interstitial>().Reklamac();
			}
		}
		else
		{
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),Background);
			GUI.DrawTexture(new Rect((Screen.width / 2.46f)-(Screen.width / 10),(Screen.height / 4),(Screen.width/3),Screen.height / 4),GamePausedText);
			
			if(GUI.Button(new Rect((Screen.width / 2.2f)-(Screen.width / 10),Screen.height / 2.2f,(Screen.width / 10),(Screen.height / 5)),Playbutton,GUIStyle.none))
			{
				pause = false;
			}
			if(GUI.Button(new Rect((Screen.width / 1.6f)-(Screen.width / 10),Screen.height / 2.2f,(Screen.width / 10),(Screen.height / 5)),MenuButton,GUIStyle.none))
			{
				Application.LoadLevel(0);
			}
			
		}

		
		if(pause == false)
		{
			GUI.DrawTexture(new Rect(0,0,Screen.width/8,Screen.height / 6),Peopleicon);
			if(stagegame == true)
			{
				// Shows how many passengers are still needed: gorevicinyolcu minus tasınanyolcu.
				GUI.Label(new Rect(Screen.width/7.5f,Screen.height/15,Screen.width/9,Screen.height/6),(GetComponent<Oyun_Normal_Tasıma>().gorevicinyolcu - GetComponent<Oyun_Normal_Tasıma>().tasınanyolcu).ToString(),Stil);
				// Splitting on '.' drops the fraction, so 57.83 displays as 57.
				GUI.Label(new Rect(Screen.width/100f,Screen.height/5,Screen.width/9,Screen.height/6),"Time Left :" + GetComponent<Oyun_Normal_Tasıma>().Gorev_Süresi.ToString().Split('.')[0],stil2);
			}
			if(gerivites == false)
			{
				// Turning reverse on starts the looping reverse clip on the brake object's
				// AudioSource, which the brake sound code leaves playing. Turning it off clears
				// and stops the clip.
				if(GUI.Button(new Rect(Screen.width/1.15f,Screen.height/3f,Screen.width/9,Screen.height/5),vitesileriresim,GUIStyle.none))
				{
					gerivites = true;
					Breaker_model_obj.audio.clip = gerivitesesi;
					Breaker_model_obj.audio.loop = true;
					Breaker_model_obj.audio.Play();
				}
			}
			else
			{
				if(GUI.Button(new Rect(Screen.width/1.15f,Screen.height/3f,Screen.width/9,Screen.height/5),vitesgeriresim,GUIStyle.none))
				{
					gerivites = false;
					Breaker_model_obj.audio.clip = null;
					Breaker_model_obj.audio.loop = false;
					Breaker_model_obj.audio.Stop();
				}
			}
			
		}



		
	}
}
[System.Serializable]
public class BilgiVitesler
{
	/// <summary>
	/// Kontroller looks entries up by their position in the list, not by this field.
	/// </summary>
	public int vites;
	public float Minvalue;
	public float maxvalue;
}
