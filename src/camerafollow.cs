/*
 * Keeps the object at offset from player each frame, idle while player is null.
 */
using UnityEngine;

public class camerafollow : MonoBehaviour {
	public GameObject player;
	public Vector3 offset = new Vector3(0, 5, -10);

	void Update () {
		if (player != null)
			transform.position = player.transform.position + offset;
	}
}
