/*
 * Drives an AI traffic car straight along the heading it spawned with. Each frame it estimates
 * speed from wheel rpm and casts a ray ahead to look for the player or other cars. If one is found
 * it brakes; otherwise it applies a small rear-wheel torque until TopSpeed is reached. Digertrafik
 * sets TopSpeed and SonDurakNoktası after spawning, and the car destroys itself on entering that
 * end trigger.
 */
using UnityEngine;

public class ArabaBot : MonoBehaviour {
	float Sabitacı;
	public Transform Ontekersag;
	public Transform Ontekersol;
	public Transform arkatekersag;
	public Transform arkatekersol;
	public WheelCollider Ontekersagcol;
	public WheelCollider Ontekersolcol;
	public WheelCollider arkatekersagcol;
	public WheelCollider arkatekersolcol;
	public GameObject SonDurakNoktası;
	public float Speed = 10;
	public float TopSpeed = 50;
	public bool Engelvarmı;
	
	
	void Start () {
		// Stored once so the driving branch can pin the yaw back to it, keeping the car on a
		// straight line.
		Sabitacı = transform.eulerAngles.y;
	}
	
	
	
	
	
	void OnTriggerEnter(Collider col)
	{
		if(col.gameObject == SonDurakNoktası)
		{
			Destroy(this.gameObject);
		}
				
	}
	
		void Update () {


		// Approximate km/h: with radius 0.5 and 300 rpm, 6*0.5*300*60/1000 = 54.
		Speed = 6 * Ontekersagcol.radius*Ontekersagcol.rpm *60 / 1000;
			

		

		
		RaycastHit isabet; 
		// Only hits within 20 units count; anything else ahead, or nothing at all, clears the
		// obstacle flag.
		if(Physics.Raycast(transform.position, transform.forward, out isabet,20f))
		{
			if(isabet.collider.gameObject.tag == "PlayerPart" || isabet.collider.gameObject.tag == "CarsCols")
			{
				Engelvarmı = true;
				
			}
			else
			{
				Engelvarmı = false;
			}
		}
		else
		{
			Engelvarmı = false;
		}
		
		
		
		
		if(Engelvarmı == true )
		{
			arkatekersagcol.motorTorque = 0;
			arkatekersolcol.motorTorque = 0;
			arkatekersagcol.brakeTorque = 100;
			arkatekersolcol.brakeTorque = 100; 
			
		}
		else 
		{
			

				
			arkatekersagcol.brakeTorque = 0;
			arkatekersolcol.brakeTorque = 0;
			Ontekersagcol.steerAngle = 0;
			Ontekersolcol.steerAngle = 0;
			// Resets yaw every frame to the starting angle, undoing any turn picked up from
			// collisions.
			transform.localEulerAngles = new Vector3(transform.localEulerAngles.x,Sabitacı,transform.localEulerAngles.z);

			
			if(Speed < TopSpeed)
			{
				arkatekersagcol.motorTorque = 10;
				arkatekersolcol.motorTorque = 10;
			}
			else
			{
				arkatekersagcol.motorTorque = 0;
				arkatekersolcol.motorTorque = 0; 
			}
		if(Ontekersag != null)
		{
			// Spins all four wheel meshes by the rear right collider's rpm, so 120 rpm gives 360
			// degrees per second; this only runs while no obstacle is seen.
			arkatekersag.Rotate((arkatekersagcol.rpm/120)*360*Time.deltaTime, 0, 0);
			arkatekersol.Rotate((arkatekersagcol.rpm/120)*360*Time.deltaTime, 0, 0);
			Ontekersag.Rotate((arkatekersagcol.rpm/120)*360*Time.deltaTime, 0, 0);
			Ontekersol.Rotate((arkatekersagcol.rpm/120)*360*Time.deltaTime, 0, 0);
		}

			
		}

			
			
		}

		
}
