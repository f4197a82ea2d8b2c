/*
 * Runs the mission: a countdown, passenger pickup and drop-off at stop triggers, and the win or
 * loss. Entering a stop trigger slowly and not in reverse starts a coroutine that moves passengers
 * one per second. While it runs, Binisvar stays true so Kontroller keeps the brakes on. Every
 * outcome writes result flags to PlayerPrefs and loads the Harita1 scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class Oyun_Normal_Tasıma : MonoBehaviour {
	public int Yolcu_Sayısı = 0;// Bir defada kaç adam taşıyor.
	public List<DurakBilgiler> Duraklar_binecek = new List<DurakBilgiler>();
	public List<DurakBilgilerinecek> Duraklar_inecek = new List<DurakBilgilerinecek>();
	public GameObject Sescalıcıx;
	public AudioClip Yolcubinme;
	public bool Binisvar = false;
	public int tasınanyolcu = 0;
	public int gorevicinyolcu = 0;
	public GameObject[] toppeoples;
	public string Acılacakoyun;
	public string Nextlevel;
	public float Gorev_Süresi = 100;



	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The timer drops by 0.65 per second, so 100 lasts about 154 seconds before boarding
		// bonuses.
		Gorev_Süresi -= Time.deltaTime * 0.65f;

		// The win check comes first, so a frame where both conditions hold counts as a win; a goal
		// of 0 wins on the first frame.
		if(tasınanyolcu >= gorevicinyolcu)
		{
			PlayerPrefs.SetString(Acılacakoyun,"1");
			PlayerPrefs.SetString("Gameoverstage","1");
			PlayerPrefs.SetString("Gamesuc","1");
			PlayerPrefs.SetString("nextlevel",Nextlevel);
			PlayerPrefs.SetString("Gamerestartlevel",Application.loadedLevelName);
			Application.LoadLevel("Harita1");


		}
		else if(Gorev_Süresi <= 0)
		{
			PlayerPrefs.SetString("Gameoverstage","1");
			PlayerPrefs.SetString("Gamesuc","0");
			PlayerPrefs.SetString("Gametimeend","1"); //oyun zamanın bitmesiyle kaybedildi.
			PlayerPrefs.SetString("Gamerestartlevel",Application.loadedLevelName);
			Application.LoadLevel("Harita1");
		}

	}
	void OnCollisionEnter(Collision col)
	{
		// Hitting a road end or another vehicle loses, with the time-out flag set to 0.
		if(col.transform.tag == "Yolsonu")// Eğer bir yol sonuna varırsak
		{
			PlayerPrefs.SetString("Gameoverstage","1");
			PlayerPrefs.SetString("Gamesuc","0");
			PlayerPrefs.SetString("Gametimeend","0");
			PlayerPrefs.SetString("Gamerestartlevel",Application.loadedLevelName);
			Application.LoadLevel("Harita1");
		}
		else if(col.transform.tag == "digerarac")
		{
			PlayerPrefs.SetString("Gameoverstage","1");
			PlayerPrefs.SetString("Gamesuc","0");
			PlayerPrefs.SetString("Gametimeend","0");
			PlayerPrefs.SetString("Gamerestartlevel",Application.loadedLevelName);
			Application.LoadLevel("Harita1");
		}
	}
	void OnTriggerEnter(Collider col)// durağa girdiğimizde
	{
		for(int x= 0; x < Duraklar_binecek.Count; x++)
		{
			if(col.gameObject == Duraklar_binecek[x].Trigger)
			{
				// Stops only count at a speed of 30 or less; a faster pass leaves the trigger in
				// place for another try.
				if(gameObject.GetComponent<Kontroller>().Devamedenhız <= 30 && GetComponent<Kontroller>().gerivites == false)
				{
					// Destroying the trigger makes each stop usable once. The 300 brake is
					// replaced in the next Update by Kontroller's boarding brake.
					Destroy(col.gameObject);
					gameObject.GetComponent<Kontroller>().arkatekersagcol.brakeTorque = 300;
					gameObject.GetComponent<Kontroller>().arkatekersolcol.brakeTorque = 300;
					StartCoroutine(yolcusil(Duraklar_binecek[x].Yolcular,Yolcubinme));
				}
				// Ends the scan at the matching stop whether or not the speed allowed boarding.
				break;
				
			}
		}
		for(int x1 = 0; x1 < Duraklar_inecek.Count; x1++)
		{
			if(col.gameObject == Duraklar_inecek[x1].Trigger)
			{
				// Drop-off needs at least the expected number of passengers aboard; otherwise the
				// loop keeps scanning.
				if(Yolcu_Sayısı >= Duraklar_inecek[x1].beklenenyolcu)
				{
					if(gameObject.GetComponent<Kontroller>().Devamedenhız <= 30 && GetComponent<Kontroller>().gerivites == false)
					{
						Destroy(col.gameObject);
						gameObject.GetComponent<Kontroller>().arkatekersagcol.brakeTorque = 300;
						gameObject.GetComponent<Kontroller>().arkatekersolcol.brakeTorque = 300;
						StartCoroutine(Yolcuindir(Yolcubinme,Duraklar_inecek[x1].beklenenyolcu, Duraklar_inecek[x1].Yolcunoktaları));
					}
					break;

				}
			}
		}
	}
	public IEnumerator yolcusil(GameObject[] Yolcular, AudioClip Sesbinme)
	{
		// Binisvar stays true across all the one-second waits, so gas stays locked until the last
		// passenger has boarded.
		Binisvar = true;
		for(int x= 0; x <= Yolcular.Length-1;x++)
		{
			Sescalıcıx.audio.PlayOneShot(Sesbinme);
			Destroy(Yolcular[x]);
			Yolcu_Sayısı++;
			yield return new WaitForSeconds(1);
			// Random.Range(1,4) on ints adds 1, 2 or 3 seconds per passenger.
			Gorev_Süresi +=Random.Range(1,4);
		}
		Binisvar = false;
	}
	public IEnumerator Yolcuindir(AudioClip Sesbinme, int indirmesayısı, GameObject[] yolcunoktaları)
	{
		Binisvar = true;
		yield return new WaitForSeconds(1);
		// yolcunoktaları needs at least indirmesayısı points. Each delivered passenger is spawned
		// at its own point from a random toppeoples prefab.
		for(int x = 0; x<=indirmesayısı-1;x++)
		{
			Yolcu_Sayısı--;
			tasınanyolcu++;
			Sescalıcıx.audio.PlayOneShot(Sesbinme);
			Instantiate(toppeoples[Random.Range(0,toppeoples.Length)],yolcunoktaları[x].transform.position,yolcunoktaları[x].transform.rotation);
			yield return new WaitForSeconds(1);
			Gorev_Süresi +=Random.Range(1,4);
		}
		Binisvar = false;
	}
	void OnGUI () {
	
	}
}
[System.Serializable]
public class DurakBilgiler
{
	public GameObject Durak_Binecek;
	public GameObject[] Yolcular;     
	/// <summary>
	/// The collider object matched on entry; it is destroyed once boarding starts.
	/// </summary>
	public GameObject Trigger;      
}
