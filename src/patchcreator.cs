/*
 * Spawns a patch copy 1378 units ahead of and 0.7 below Currentpatch, destroying the previously
 * remembered patch.
 */
using UnityEngine;

public class patchcreator : MonoBehaviour {


	public GameObject patch;
	public GameObject  PriviousPatch;
	public GameObject  Currentpatch;

	void Start () {
		
	}

	public void GeneratNewPatch(){
		// The first call only remembers Currentpatch.
		if (PriviousPatch == null) {
			PriviousPatch = Currentpatch;
		} else {
			Destroy (PriviousPatch);
			PriviousPatch = Currentpatch;
		}

		Instantiate (patch, Currentpatch.transform.position + new Vector3(0,-0.7f,1378), Currentpatch.transform.rotation);
	}



	// Update is called once per frame
	void Update () {
	
	}
}
