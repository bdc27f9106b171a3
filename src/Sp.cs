/*
 * Gives the Rigidbody a one-off forward impulse of force.
 */
using UnityEngine;

public class Sp : MonoBehaviour {
	public float force = 20f;

	public void addforce () {
		GetComponent<Rigidbody>().AddForce(Vector3.forward * force, ForceMode.Impulse);
	}
}
