/*
 * Walks a passenger toward the bus once its start station reports arrival, and boards it on
 * touching a Vehicle-tagged collider. At the destination station it steps off, updates the shared
 * General counters and walks away until destroyed. onboard links the two phases, and once keeps
 * the counters from changing more than once per passenger.
 */
using UnityEngine;

public class PassengerAI : MonoBehaviour {

	public GameObject startbusstation;
	public GameObject destinationbusstation;
	public GameObject bus;

	private Animator anim;

	private bool walk;
	public bool onboard;
	private bool once;

	/// <summary>
	/// Seconds after drop-off before the destination station's effect, camera and marker are turned
	/// off.
	/// </summary>
	private float timer = 1.8f;

	void Start () {

		onboard = false;

		anim = GetComponent <Animator>();
	
	}
	
	void Update ()
	{

		if (startbusstation.GetComponent <BusArrived> ().isArrived) {
		
			anim.SetBool ("Walk", true);

			if (onboard == false) {
			transform.LookAt (bus.transform.position);
			transform.Translate (Vector3.forward * Time.deltaTime);
			}
		}

		if (onboard == true) {
		
			if (destinationbusstation.GetComponent <BusArrived> ().isArrived) {
						
				// Arrival stays true across frames, so once limits the update to a single time:
				// one fewer on board, one more delivered and 1500 points.
				if (once == false) {
					transform.position = bus.transform.position;
					General.passengersonboard -=1;
					General.passengercounters +=1;

					General.ExperiencePoints += 1500;
					once = true;
				}

				transform.LookAt (destinationbusstation.transform.position);

				anim.SetBool ("Walk", true);
				transform.Translate (Vector3.forward * Time.deltaTime);


				if (timer >= 0) {
					timer-=Time.deltaTime;
				}

				if (timer <= 0) {
					destinationbusstation.GetComponent <BusArrived>().stopparticleeffect = true;
					destinationbusstation.GetComponent <BusArrived>().camera2.SetActive(false);
					destinationbusstation.GetComponent <BusArrived>().stationmarker.SetActive (false);
				}
				// This call repeats every frame; the object goes about 3 seconds after the first
				// call.
				Destroy (gameObject, 3f);
			}
		}

		}


	void OnTriggerEnter(Collider other) 
	{
		if (other.gameObject.tag == "Vehicle") {
		
			onboard = true;
			// Boarded passengers are parked at the origin with the collider off, so they cannot
			// retrigger until they are placed at the bus on drop-off.
			gameObject.transform.position = new Vector3 (0, 0, 0);
			gameObject.GetComponent <CapsuleCollider> ().enabled = false;
			startbusstation.GetComponent <BusArrived>().stopparticleeffect = true;
			startbusstation.GetComponent <BusArrived>().camera2.SetActive(false);
			startbusstation.GetComponent <BusArrived>().stationmarker.SetActive (false);
			General.passengersonboard +=1;

		}
	}
}
