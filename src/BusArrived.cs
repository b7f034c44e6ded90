using UnityEngine;

/// <summary>
/// A station: the bus entering it sets isArrived and turns its camera on; PassengerAI sets
/// stopparticleeffect and turns the camera and marker off again.
/// </summary>
public class BusArrived : MonoBehaviour {

	public bool isArrived;
	public bool stopparticleeffect;
	public GameObject camera2;
	public GameObject stationmarker;

	void Update () {

		if (stopparticleeffect) {
			GetComponent <ParticleSystem> ().Stop ();
		}
	}

	void OnTriggerEnter (Collider other) {

		if (other.gameObject.tag == "Vehicle") {
			isArrived = true;
			camera2.SetActive (true);
		}
	}
}
