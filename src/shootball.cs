/*
 * Runs one shot: fire starts the player's hit animation and, 1.3 seconds later, launches a
 * projectile whose impulse comes from the saved speed reduced by the meter's hit mode. The
 * projectile becomes distancecheck, which the camera follows and which Update measures against
 * this object every frame to drive the distance bar, scrollbar and text. Once the projectile's
 * rigidbody sleeps, Update places a distance marker, saves a new best distance when beaten, posts
 * earnings and calls LevelComplete a single time.
 */
using UnityEngine;
using UnityEngine.UI;

public  class shootball : MonoBehaviour {
	public Rigidbody projectile;
	public GameObject bulletpos;
	public GameObject camer;
	string hitmodestring;
	public float bulletImpulse = 20f;
	float temporaryforce;
	public GameObject animatedball;
	public GameObject PlayerChr;
	public Image DistanceBar;
	public Text DistanceNumber;
	public Scrollbar DistanceScoroll;
	public GameObject distanceobject;
	public int CurrentDistance;
	int BestDistance;
	public Text earning;
	public Text earningcollect;
	public Text earningDouble;
	bool onetime;
	GameObject distancecheck;
	bool ontimecheck;
	int earningtemp;


	// Use this for initialization
	void Start () {

	}

	/// <summary>
	/// Starts from the saved speed and cuts it by the meter zone's share, e.g. speed 100: Hard
	/// gives 50, Difficult 60, Normal 70, easy 80; any other name, Perfect included, keeps all 100.
	/// </summary>
	void hitforceapply(){
		bulletImpulse = PlayerPrefs.GetInt("speed");
		temporaryforce = bulletImpulse; 
		hitmodestring = GameObject.Find ("meterbarcollission").GetComponent<metercollision> ().hitmode;
		switch(hitmodestring) {
		case "Hard":
			temporaryforce = temporaryforce - ((temporaryforce * 50) / 100);
			break;
		case "Difficult":
			temporaryforce = temporaryforce -  ((temporaryforce * 40) / 100);
			break;
		case "Normal":
			temporaryforce = temporaryforce -  ((temporaryforce * 30) / 100);
			break;
		case "easy":
			temporaryforce = temporaryforce -  ((temporaryforce * 20) / 100);
			break;
		default:

			break;
		}
	}
	/// <summary>
	/// Relies on hitmodestring from hitforceapply and on distancecheck, so it runs after both in
	/// waitforhit; Normal and easy light child 2, Perfect child 1.
	/// </summary>
	void particlespawn(){
		switch(hitmodestring){
		case "Normal":
			distancecheck.transform.GetChild (2).gameObject.SetActive(true);
			break;
		case "easy":
			distancecheck.transform.GetChild (2).gameObject.SetActive(true);
			break;
		case "Perfect":
			distancecheck.transform.GetChild (1).gameObject.SetActive(true);
			break;
		}
	}
	void waitforhit(){
		animatedball.SetActive(false);
		GameObject.Find("MeterBar").GetComponent<Animator>().enabled = false;
		hitforceapply();
		Rigidbody instantiatedprojectile = Instantiate (projectile, bulletpos.transform.position + transform.forward, bulletpos.transform.rotation);
		distancecheck = instantiatedprojectile.gameObject;
		distancecheck.GetComponent<SphereCollider> ().material.bounciness = PlayerPrefs.GetFloat("bouncevalue");
		particlespawn ();

		instantiatedprojectile.AddForce (transform.forward * temporaryforce,ForceMode.Impulse );
			camer.GetComponent<camerafollow>().player = instantiatedprojectile.gameObject;

	}
	void waitforplayerhit(){
		PlayerChr.GetComponent<Animation> ().Play ("hit");
	}
	public void fire(){
		// Runs on every tap, pushing the ball while balltriger.ballforce is set; the shot itself
		// starts only on the first tap, guarded by onetime.
		if (balltriger.ballforce) {
			GameObject.FindWithTag ("Ball").GetComponent<Sp>().addforce();
		
		}
		if (!onetime) {
			if (PlayerPrefs.GetInt ("rateuspref") < 4) {
				PlayerPrefs.SetInt ("rateuspref" , PlayerPrefs.GetInt ("rateuspref") + 1);
			}
			onetime = true;
			animatedball.SetActive (true);
			gameObject.transform.parent.GetComponent<Animator>().enabled = false;
			Invoke ("waitforplayerhit", 0.1f);
			Invoke ("waitforhit", 1.3f );
		}
	}

	// Update is called once per frame
	void Update () {
		if (distancecheck != null) {
			float dist = Vector3.Distance (distancecheck.transform.position, this.gameObject.transform.position);
			// Progress is distance over the saved Dividedvalue, e.g. 250 over 500 fills half.
			DistanceBar.fillAmount = dist / PlayerPrefs.GetInt ("Dividedvalue"); 
			DistanceScoroll.value = dist / PlayerPrefs.GetInt ("Dividedvalue");
				DistanceNumber.text = ((int)dist).ToString() + "mm";
			// ontimecheck keeps the results block to a single pass after the projectile sleeps.
			if(distancecheck.GetComponent<Rigidbody>().IsSleeping() && !ontimecheck){
				Instantiate(distanceobject, distancecheck.transform.position , transform.rotation);
				CurrentDistance = (int)dist;
				if(CurrentDistance > PlayerPrefs.GetInt("Bestdistance")){
					PlayerPrefs.SetInt("Bestdistance", CurrentDistance);
					PlayerPrefs.SetFloat("Bestdistancefloat", dist);
					GameObject.FindWithTag("distanceIndicator").GetComponent<lookat> ().vectory.SetActive (true);
				}
				ontimecheck = true;
				// Earnings are 62% of the whole distance, truncated: 100 gives $62 and $124
				// doubled.
				earningtemp = (int)(CurrentDistance * 0.62f);
				earning.text = "$" + earningtemp.ToString();
				earningcollect.text = "$" + earningtemp.ToString();
				earningDouble.text = "$" + (earningtemp * 2).ToString();
				PlayerPrefs.SetInt("Currentearning", earningtemp);
				GameObject.FindWithTag ("UICanvas").GetComponent<UiManager> ().LevelComplete();
			}
		}
	
	}
}
