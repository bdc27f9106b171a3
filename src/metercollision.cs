using UnityEngine;

public class metercollision : MonoBehaviour {
	public string hitmode;
	void Start () {
		
	}

	void OnTriggerEnter(Collider other)
	{
		// The name of the meter zone last entered becomes the hit mode that shootball reads at
		// kick time.
		hitmode =  other.gameObject.name;
	}
	// Update is called once per frame
	void Update () {
		
	}
}
