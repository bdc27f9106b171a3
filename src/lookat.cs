/*
 * On spawn, shows the shootball component's CurrentDistance as text and turns once toward the main
 * camera; Update leaves the facing unchanged afterward.
 */
using UnityEngine;

public class lookat : MonoBehaviour {
	public TextMesh distance;
	public GameObject vectory;
	int distancecurrent;
	public Transform target;
	void Start () {
		distancecurrent =  GameObject.FindWithTag("MainController").GetComponent<shootball>().CurrentDistance;
		distance.text = distancecurrent.ToString();
		target = GameObject.FindWithTag("MainCamera").transform;
		transform.LookAt(target);
	}
	
	// Update is called once per frame
	void Update () {
			
	}
}
