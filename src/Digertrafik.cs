/*
 * Spawns AI traffic on a 20 second cycle. For every region index listed in kullanılanbolgeler, it
 * picks a random start/end point pair, a random speed and a random prefab. It instantiates a car
 * there only if the player is more than 35 units from the start point. ArabaUret hands the new car
 * its speed cap and end point.
 */
using UnityEngine;
using System.Collections.Generic;

public class Digertrafik : MonoBehaviour {
	public GameObject[] Araba_Prefabs;
	public List<BilgiBolgeler> TrafikBolgeleri = new List<BilgiBolgeler>();
	public int[] kullanılanbolgeler;
	public float SüreDelta;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// A starting SüreDelta of 0 spawns on the very first frame.
		if(SüreDelta > 0)
		{
			SüreDelta -= Time.deltaTime;
		}
		else 
		{
			SüreDelta = 20;
			for(int x=0;x<TrafikBolgeleri.Count;x++)
			{
				for(int y=0;y<kullanılanbolgeler.Length;y++ )
				{
					if(x == kullanılanbolgeler[y])
					{
							// The int overload excludes the upper bound, so w is always a valid
							// index; each listed region needs at least one point pair.
							int w = Random.Range(0,TrafikBolgeleri[x].BolgeyeAiltNoktalar.Count);
							GameObject Baslangıc = TrafikBolgeleri[x].BolgeyeAiltNoktalar[w].Baslangıcnok;
							GameObject Bitis =  TrafikBolgeleri[x].BolgeyeAiltNoktalar[w].BitisNok;
							// Integer overload, so the speed cap is a whole number from 40 to 49.
							float hiz = Random.Range(40,50);
							GameObject Araba = Araba_Prefabs[Random.Range(0,Araba_Prefabs.Length)];
							if(Vector3.Distance(GameObject.FindGameObjectWithTag("Player").transform.position, Baslangıc.transform.position) > 35)
							{
								ArabaUret(Baslangıc,Bitis,hiz,Araba);
							}

					// Stops after the first match, so a region index listed twice still spawns
					// only one car per cycle.
					break;
					}

				}


			}
		}

	
	}
	public void ArabaUret(GameObject BaslangıcNok, GameObject Bitisnok, float Speed, GameObject Araba)
	{
		GameObject YeniAraba = (GameObject)Instantiate(Araba,BaslangıcNok.transform.position,BaslangıcNok.transform.rotation);
		YeniAraba.GetComponent<ArabaBot>().TopSpeed = Speed;
		YeniAraba.GetComponent<ArabaBot>().SonDurakNoktası = Bitisnok;
	}
}
[System.Serializable]
public class BilgiBolgeler
{
	public string BolgeAdı;
	public List<BilgiArabaNoktaları> BolgeyeAiltNoktalar;
	public int PaketID;
}
[System.Serializable]
public class BilgiArabaNoktaları
{
	public GameObject Baslangıcnok;
	public GameObject BitisNok;
}
