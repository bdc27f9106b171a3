/*
 * Checks the game scripts end to end through Host. xUnit makes a new class instance for each test,
 * so each test gets a fresh Host at speed 100, whose constructor clears the shared scene and
 * prefs. Tests kick, enter sections, bounce and tap through Host's helpers, then read velocities,
 * positions, UI text and PlayerPrefs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests {
	Host h = new(100);

	[Theory]
	[InlineData("Hard", 50, 0)]
	[InlineData("Difficult", 60, 0)]
	[InlineData("Normal", 70, 2)]
	[InlineData("easy", 80, 2)]
	[InlineData("Perfect", 100, 1)]
	public void KickForceAndEffectFollowTheZone(string zone, float force, int effect) {
		h.Kick(zone);
		// The .98 twice matches two stub physics steps of 0.02 s, each keeping 1 - 0.02 of the
		// speed: a force of 100 gives 96.04.
		Assert.Equal(force * .98f * .98f, h.Ball.GetComponent<Rigidbody>().velocity.z, 2);
		// Child 0 is Mesh, 1 is PerfectEffect and 2 is Effect; an expected effect of 0 means
		// neither may be active.
		for (int i = 1; i < 3; i++) Assert.Equal(i == effect, h.Ball.transform.GetChild(i).gameObject.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("rateuspref"));
	}

	[Fact]
	public void KickRunsOncePerRound() {
		// Starting at 4 shows the kick leaves an existing value alone, where an empty one becomes
		// 1.
		PlayerPrefs.SetInt("rateuspref", 4);
		h.Kick("Perfect");
		h.s.fire();
		h.Frames(2);
		Assert.Single(Engine.scene, g => g.tag == "Ball");
		Assert.Equal(4, PlayerPrefs.GetInt("rateuspref"));
		Assert.Equal("hit", h.s.PlayerChr.GetComponent<Animation>().playing);
		Assert.False(GameObject.Find("MeterBar").GetComponent<Animator>().enabled);
	}

	[Fact]
	public void BouncesOpenAOneSecondWindowForAPush() {
		h.Kick("Perfect");
		var b = h.Ball;
		var r = b.GetComponent<Rigidbody>();
		var q = b.transform.rotation;
		Engine.Frame(.02f);
		Assert.NotEqual(q, b.transform.rotation);
		h.Bounce();
		Assert.Null(b.GetComponent<BallRotate>());
		var v = r.velocity.z;
		h.s.fire();
		Assert.Equal(v + 20, r.velocity.z);
		// After 1.1 s the push window from the first bounce has closed, so the next tap must leave
		// the speed unchanged.
		h.Frames(1.1f);
		v = r.velocity.z;
		h.s.fire();
		Assert.Equal(v, r.velocity.z);
		h.Bounce();
		Assert.True(balltriger.ballforce);
		Assert.NotNull(b.GetComponent<Sp>());
		h.Bounce();
		Assert.Null(b.GetComponent<Sp>());
	}

	[Fact]
	public void CameraAndProgressFollowTheFlight() {
		h.Kick("Perfect");
		var p = h.Ball.transform.position;
		var d = Vector3.Distance(p, h.s.transform.position);
		Engine.Frame(.02f);
		Assert.Equal(p + h.cam.GetComponent<camerafollow>().offset, h.cam.transform.position);
		// The divisor 200 is the Dividedvalue the Host saves.
		Assert.Equal(d / 200, h.s.DistanceBar.fillAmount);
		Assert.Equal(d / 200, h.s.DistanceScoroll.value);
		Assert.Equal((int)d + "mm", h.s.DistanceNumber.text);
	}

	[Theory]
	[InlineData(0)]
	[InlineData(1000)]
	public void RoundEndsWithMarkerEarningsAndBest(int best) {
		PlayerPrefs.SetInt("Bestdistance", best);
		h.Round("Perfect");
		// Earnings are 62% of the distance, truncated: a distance of 150 gives 93.
		int d = h.s.CurrentDistance, e = (int)(d * .62f);
		Assert.Equal(d, (int)Vector3.Distance(h.Ball.transform.position, h.s.transform.position));
		var m = GameObject.FindWithTag("distanceIndicator").transform;
		Assert.Equal(d.ToString(), m.GetComponent<lookat>().distance.text);
		var c = h.cam.transform.position - m.position;
		Assert.True(Vector3.Distance(m.forward, c * (1 / c.magnitude)) < .001f);
		Assert.Equal("$" + e, h.s.earning.text);
		Assert.Equal("$" + e, h.s.earningcollect.text);
		Assert.Equal("$" + 2 * e, h.s.earningDouble.text);
		Assert.Equal(e, PlayerPrefs.GetInt("Currentearning"));
		// Best 0 is always beaten and best 1000 never is, so the two cases cover both branches.
		Assert.Equal(best > d ? best : d, PlayerPrefs.GetInt("Bestdistance"));
		Assert.Equal(best < d, m.GetChild(1).gameObject.activeSelf);
		Assert.True(h.panel.activeSelf);
	}

	[Fact]
	public void SectionsComeAheadAndTheOldOnesGo() {
		h.Kick("Perfect");
		var a = h.section.transform.position;
		for (int i = 1; i < 3; i++) {
			h.Enter(Engine.scene.Last(g => g.name == "section"));
			var s = Engine.scene.FindAll(g => g.name == "section");
			Assert.Equal(2, s.Count);
			// Each entry puts the next section 1378 ahead and 0.7 lower, and only two sections
			// stay in the scene.
			Assert.Equal(a += new Vector3(0, -0.7f, 1378), s[1].transform.position);
		}
	}

	[Fact]
	public void RoadScrollsAndWraps() {
		Engine.Frame(1);
		Assert.Equal(new[] { -50f, 200f }, h.road.RoadPieces.Select(p => p.transform.position.z));
		Engine.Frame(5);
		// At 50 per second the first piece would reach -300; it is expected at 200, 500 further
		// ahead.
		Assert.Equal(new[] { 200f, -50f }, h.road.RoadPieces.Select(p => p.transform.position.z));
	}

	[Fact]
	public void DirectionIsLogged() {
		var log = new System.IO.StringWriter();
		System.Console.SetError(log);
		Engine.Frame(.02f);
		Assert.Equal("1", log.ToString().Trim());
	}
}
