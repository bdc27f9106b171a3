using UnityEngine;

public class leftdirection : MonoBehaviour {

	float move;
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// This reads the quaternion's y component, which lies between -1 and 1, so rounding gives
		// only -1, 0 or 1, not an angle.
		Debug.Log (Mathf.RoundToInt (transform.rotation.y));
	}
}
