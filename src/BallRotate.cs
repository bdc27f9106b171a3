/*
 * Spins the object about its x axis at speed degrees per second of frame time.
 */
using UnityEngine;

public class BallRotate : MonoBehaviour {
	public float speed = 360f;

	void Update () {
		transform.rotation *= Quaternion.Euler(speed * Time.deltaTime, 0, 0);
	}
}
