using UnityEngine;
using UnityEngine.UI;

//this class is use to generate or instantiate new patch to dynamically create a new patch and destroy the previous 
public class balltriger : MonoBehaviour {

	public GameObject prepatch;
	public static bool ballforce;
	private int hitball;


	void Start () {
		ballforce = false;	
	}

	void onesec(){
		ballforce = false;
	}

	void OnCollisionEnter(Collision collision) {
		hitball++;
		// Only the first two collisions remove BallRotate and open the one-second window for an
		// extra kick; from the third on, Sp is removed instead.
		if(hitball<3){
			Destroy(GameObject.FindWithTag("Ball").GetComponent<BallRotate>());
			ballforce = true;
			CancelInvoke ("onesec");
			Invoke ("onesec", 1f);
		}
		else {
			Destroy(GameObject.FindWithTag("Ball").GetComponent<Sp>());
			ballforce = false;
		}

	}

	/// <summary>
	/// Each road section carries a "patchtriger" child, so its parent is the section the ball has
	/// just entered.
	/// </summary>
	void OnTriggerEnter(Collider other){
		if(other.transform.tag == "patchtriger"){
			prepatch = other.transform.parent.gameObject;
			GameObject.FindWithTag("PatchGenerator").GetComponent<patchcreator>().Currentpatch = prepatch;
			GameObject.FindWithTag("PatchGenerator").GetComponent<patchcreator>().GeneratNewPatch();

		}
	}



	void Update () {
		
	}
}
