// The host's part: builds the scene in code, runs frames, and delivers the player's taps and the physics events.
using UnityEngine;
using UnityEngine.UI;

var h = new Host(int.Parse(args[1]));
h.Round(args[0]);
// The marker built in the Host constructor was taken out of the scene, so this can only find a
// tagged object added during the round.
var m = GameObject.FindWithTag("distanceIndicator").GetComponent<lookat>();
System.Console.WriteLine($@"distance {h.s.DistanceNumber.text}, earning {h.s.earning.text}, collect {h.s.earningcollect.text}, double {h.s.earningDouble.text}
marker {m.distance.text}, new best {m.vectory.activeSelf}, level complete {h.panel.activeSelf}
sections at {string.Join(" ", Engine.scene.FindAll(g => g.name == "section").ConvertAll(g => g.transform.position))}
road pieces at {h.road.RoadPieces[0].transform.position} {h.road.RoadPieces[1].transform.position}");

public class Host {
	public shootball s;
	public GameObject cam, panel, needle, section;
	public patchGenerator road;

	/// <summary>
	/// Name and tag are the same so FindWithTag finds the object; each new GameObject joins
	/// Engine.scene at once.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, bool active = true) {
		var g = new GameObject(name) { tag = name };
		g.transform.parent = parent?.transform;
		g.SetActive(active);
		return g;
	}
	static T Add<T>(string name, GameObject parent = null) where T : Component, new() => Obj(name, parent).AddComponent<T>();

	/// <summary>
	/// Clearing the scene, the prefs and balltriger.ballforce resets shared static state; the prefs
	/// are set before any Start, which waits for the first Engine.Frame.
	/// </summary>
	public Host(int speed) {
		Engine.Clear();
		PlayerPrefs.DeleteAll();
		balltriger.ballforce = false;
		PlayerPrefs.SetInt("speed", speed);
		PlayerPrefs.SetFloat("bouncevalue", .6f);
		PlayerPrefs.SetInt("Dividedvalue", 200);
		cam = Add<camerafollow>("MainCamera").gameObject;
		var canvas = Obj("UICanvas");
		canvas.AddComponent<UiManager>().levelcomplete = panel = Obj("LevelComplete", canvas);
		needle = Add<metercollision>("meterbarcollission", Add<Animator>("MeterBar").gameObject).gameObject;
		s = Add<shootball>("MainController", Add<Animator>("Player").gameObject);
		s.PlayerChr = Add<Animation>("Character").gameObject;
		s.bulletpos = Obj("bulletpos");
		s.animatedball = Obj("animatedball", null, false);
		s.camer = cam;
		s.DistanceBar = Add<Image>("DistanceBar", canvas);
		s.DistanceScoroll = Add<Scrollbar>("DistanceScroll", canvas);
		s.DistanceNumber = Add<Text>("DistanceNumber", canvas);
		s.earning = Add<Text>("earning", canvas);
		s.earningcollect = Add<Text>("earningcollect", canvas);
		s.earningDouble = Add<Text>("earningDouble", canvas);

		// The ball, marker and section are prefabs: removed from the scene with their children,
		// their scripts don't run and tag lookups miss them.
		var ball = Obj("Ball");
		s.projectile = ball.AddComponent<Rigidbody>();
		ball.AddComponent<SphereCollider>();
		ball.AddComponent<balltriger>();
		ball.AddComponent<BallRotate>();
		ball.AddComponent<Sp>();
		Obj("Mesh", ball);
		Obj("PerfectEffect", ball, false);
		Obj("Effect", ball, false);
		Engine.Remove(ball);

		var marker = Obj("distanceIndicator");
		var l = marker.AddComponent<lookat>();
		l.distance = Add<TextMesh>("Text", marker);
		l.vectory = Obj("vectory", marker, false);
		Engine.Remove(s.distanceobject = marker);

		// Enter expects the patchtriger collider as the section's first child; the copy at z 600
		// is the section entered first.
		var patch = Obj("section");
		Add<Collider>("patchtriger", patch);
		Engine.Remove(patch);
		Add<patchcreator>("PatchGenerator").patch = patch;
		section = Object.Instantiate(patch, new Vector3(0, 0, 600), Quaternion.identity);

		road = Add<patchGenerator>("Road");
		road.RoadPieces[0] = Obj("RoadPiece");
		(road.RoadPieces[1] = Obj("RoadPiece")).transform.position = new Vector3(0, 0, 250);
		Add<leftdirection>("Arrow").transform.rotation = Quaternion.Euler(0, 90, 0);
	}

	public GameObject Ball => GameObject.FindWithTag("Ball");
	/// <summary>
	/// Steps 0.02 s frames until seconds run out or done returns true; a null done never stops
	/// early.
	/// </summary>
	public void Frames(float seconds, System.Func<bool> done = null) { for (; seconds > 0 && done?.Invoke() != true; seconds -= .02f) Engine.Frame(.02f); }
	// Runs until the kicked ball's scripts have started.
	public void Kick(string zone) {
		// The new object is named and tagged with the zone and reaches the needle as a trigger
		// contact.
		needle.SendMessage("OnTriggerEnter", Add<Collider>(zone));
		s.fire();
		Frames(2, () => Ball != null);
		// A ball made during a frame gets Start only at the next one.
		Engine.Frame(.02f);
	}
	public void Enter(GameObject patch) { Ball.SendMessage("OnTriggerEnter", patch.transform.GetChild(0).GetComponent<Collider>()); }
	public void Bounce() { Ball.SendMessage("OnCollisionEnter", new Collision()); }
	/// <summary>
	/// Kick, enter the first section, tap between the two bounces, then run up to 20 s until the
	/// level-complete panel shows.
	/// </summary>
	public void Round(string zone) {
		Kick(zone);
		Enter(section);
		Frames(.5f);
		Bounce();
		s.fire();
		Frames(.5f);
		Bounce();
		Frames(20, () => panel.activeSelf);
		Engine.Frame(.02f);
	}
}
