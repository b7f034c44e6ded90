/*
 * Moves forward along its own axis at one unit per second and removes itself after 0.6 seconds.
 */
using UnityEngine;

public class PointMovement : MonoBehaviour {

	void Start () {
	
		Destroy (gameObject, 0.6f);
	}
	
	void Update () {
	
		transform.Translate (Vector3.forward * Time.deltaTime);
	}
}
