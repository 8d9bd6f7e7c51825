/*
 * Exercises single behaviours: the follow camera and its shake, the notice parser fed by a
 * loopback HTTP listener, stored PlayerPrefs values, box pieces, magnet coins, timed hiding,
 * animation, pools and small helpers. Each test builds a scene, steps it with RoadTests.Frames or
 * Engine.Step, and reads positions, flags or private fields through reflection. Tests that change
 * PlayerPrefs or Console.Out clear or restore them so later tests start the same.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class ObjectTests {
	static bool Near(Vector3 a, Vector3 b) {
		return Program.Near(a, b);
	}

	[Fact]
	public void CameraEasesYawAndHeightBehindTheTargetAndLooksAtIt() {
		Scene s = Scene.Build(0);
		Transform cam = s.follow.transform;
		// 300 frames let the eased camera settle 5 up and 10 behind; its forward is that offset
		// reversed and normalised, (0,-5,10)/sqrt(125) = (0,-0.447,0.894).
		RoadTests.Frames(300);
		Assert.True(Near(new Vector3(0, 5, -10), cam.position));
		Assert.True(Near(new Vector3(0, -0.4472136f, 0.8944272f), cam.forward));
		s.player.transform.rotation = Quaternion.Euler(0, 90, 0);
		// One frame after a 90-degree turn the yaw has only reached about 3 degrees, so it eases
		// rather than snaps.
		RoadTests.Frames(1);
		Assert.InRange(cam.eulerAngles.y, 2.9f, 3.1f);
		s.follow.SetLowheight();
		RoadTests.Frames(300);
		Assert.True(Near(new Vector3(-10, -1.5f, 0), cam.position));

		// With looking off, the camera keeps its place for a frame yet faces the moved target:
		// from (-10,-1.5,0) to (0,-1.5,10) is (10,0,10), normalised to 0.707 each.
		s.follow.notsetlook();
		s.player.transform.position = new Vector3(0, -1.5f, 10);
		RoadTests.Frames(1);
		Assert.True(Near(new Vector3(-10, -1.5f, 0), cam.position));
		Assert.True(Near(new Vector3(0.7071068f, 0, 0.7071068f), cam.forward));
		s.follow.setlook();
		s.follow.SetHighHeigh();
		s.follow.setTarget(s.water.gameObject);
		RoadTests.Frames(300);
		Assert.True(Near(new Vector3(0, 0.2f, 0), cam.position));
	}

	[Fact]
	public void ShakeFreezesResumesOrRunsSixSeconds() {
		Scene s = Scene.Build(0);
		Transform cam = s.follow.transform;
		RoadTests.Frames(300);
		// While shaking with 1 the camera must stop following the jump and hold between z -13 and
		// -7; ShakeCamera(0) then lets it settle 10 behind the target at z 40.
		s.follow.ShakeCamera(1);
		s.player.transform.position = new Vector3(0, 0, 50);
		RoadTests.Frames(30);
		Vector3 frozen = cam.position;
		RoadTests.Frames(30);
		Assert.Equal(frozen, cam.position);
		Assert.InRange(frozen.z, -13, -7);
		s.follow.ShakeCamera(0);
		RoadTests.Frames(300);
		Assert.True(Near(new Vector3(0, 5, 40), cam.position));

		s.follow.notsetlook();
		// ShakeCamera(6) must still move the camera at 170 frames, about 5.7 s, and be still by
		// 183, about 6.1 s.
		s.follow.ShakeCamera(6);
		RoadTests.Frames(170);
		Vector3 shaking = cam.position;
		RoadTests.Frames(1);
		Assert.NotEqual(shaking, cam.position);
		RoadTests.Frames(12);
		Vector3 still = cam.position;
		RoadTests.Frames(5);
		Assert.Equal(still, cam.position);
	}

	/// <summary>
	/// Serves one reply on a loopback port chosen by the OS and points the notice at it, stepping
	/// until message2 is set, 40 frames have passed since the server finished, or 2000 polls of 5
	/// ms.
	/// </summary>
	static JsonParse Notice(string reply) {
		Scene s = Scene.Build(0);
		RoadTests.Frames(1);
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		Task served = Task.Run(() => {
			using (TcpClient client = listener.AcceptTcpClient()) {
				NetworkStream stream = client.GetStream();
				stream.Read(new byte[4096], 0, 4096);
				byte[] body = Encoding.UTF8.GetBytes(reply);
				byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
				stream.Write(head, 0, head.Length);
				stream.Write(body, 0, body.Length);
			}
			listener.Stop();
		});
		s.notice.QuestUrl("http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/api/gameNotice.php");
		for (int after = 0, wait = 0; s.notice.message2 == null && after < 40 && wait++ < 2000; Thread.Sleep(5)) {
			RoadTests.Frames(1);
			after += served.IsCompleted ? 1 : 0;
		}
		return s.notice;
	}

	[Fact]
	public void NoticeFieldsAreReadFromTheReplyInOrder() {
		JsonParse n = Notice("{\"success\":1,\"notices\":[{\"id\":\"7\",\"action\":\"shop\",\"message\":\"Hello\",\"forceAction\":\"1\",\"pic\":\"a.png\"},{\"id\":\"8\",\"action\":\"\",\"message\":\"Bye\"}]}");
		// The first notice fills the fields ending in 1 and pic, the second those ending in 2;
		// success comes back as the int 1.
		Assert.Equal(new object[] { 1, "7", "shop", "Hello", "1", "a.png", "8", "", "Bye" },
			new object[] { n.success, n.id1, n.action1, n.message1, n.forceAction1, n.pic, n.id2, n.action2, n.message2 });
	}

	[Fact]
	public void NoticeWithTheKeysMissingLeavesTheFieldsAndTheFramesGoOn() {
		// With no keys, id1 stays null, success stays 0 and a later frame still runs.
		JsonParse n = Notice("{}");
		Assert.Null(n.id1);
		RoadTests.Frames(1);
		Assert.Equal(0, n.success);
	}

	[Fact]
	public void NoticeStartStoresZeroOnlyWhenTheKeyIsAbsent() {
		PlayerPrefs.DeleteAll();
		Scene.Build(0);
		RoadTests.Frames(1);
		Assert.Equal("0", PlayerPrefs.GetString("xuleurl"));
		PlayerPrefs.SetString("xuleurl", "5");
		Scene.Build(0);
		RoadTests.Frames(1);
		Assert.Equal("5", PlayerPrefs.GetString("xuleurl"));
		PlayerPrefs.DeleteAll();
	}

	/// <summary>
	/// Returns getstring() and whatever getfree logged, joined by a colon, e.g. "1:" when nothing
	/// was logged.
	/// </summary>
	static string Tap(string stored) {
		PlayerPrefs.DeleteAll();
		if (stored != null) {
			PlayerPrefs.SetString("xuleurl", stored);
		}
		Scene s = Scene.Build(0);
		RoadTests.Frames(1);
		StringWriter log = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(log);
		s.web.getfree();
		Console.SetOut(console);
		PlayerPrefs.DeleteAll();
		return s.web.getstring() + ":" + log;
	}

	[Fact]
	public void FreeCoinsOpensTheOfferWallOnlyWhenTheStoredValueIsZero() {
		// A missing xuleurl is stored as 0 at start, which makes getfree log; a stored 1 logs
		// nothing.
		Assert.StartsWith("0:Tapjoy", Tap(null));
		Assert.Equal("1:", Tap("1"));
	}

	/// <summary>
	/// Collects the stone and head renderers whose position matches the box's, that is the pieces
	/// placed on it.
	/// </summary>
	static GameObject[] AtBox(Component box) {
		return Array.FindAll(UnityEngine.Object.FindObjectsOfType<Renderer>(), r => r.name.Contains("Stone") || r.name.StartsWith("head"))
			.Where(r => Near(r.transform.position, box.transform.position)).Select(r => r.gameObject).ToArray();
	}

	[Fact]
	public void BoxPlacesItsPiecesByTheMeterAndTheStyle() {
		Scene s = Scene.Build(0);
		RoadTests.Frames(1);
		GameObject[] placed = AtBox(s.box);
		Assert.Contains(placed, p => p.name.StartsWith("oneStone"));
		Assert.All(placed, p => Assert.Matches("^(headone|oneStone)", p.name));

		// At meter 4000 a box gets exactly one head facing the box's forward, plus a oneStone
		// turned 90 degrees from that head either way.
		MapManager.self.NowStep = 4000;
		showBox far = Scene.Art("box2", null, new Vector3(0, 0, 60)).AddComponent<showBox>();
		RoadTests.Frames(1);
		GameObject head = Assert.Single(AtBox(far), p => p.name.StartsWith("headone"));
		Assert.True(Near(far.transform.forward, head.transform.forward));
		Assert.Contains(AtBox(far), p => p.name.StartsWith("oneStone") && (Near(p.transform.forward, head.transform.right) || Near(p.transform.forward, -head.transform.right)));

		Func<showBox, string, GameObject> piece = (box, name) => (GameObject)typeof(showBox).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
		// For thirty boxes at each meter, the left piece must sit on the box, and the right piece
		// too whenever a head was placed.
		foreach (int meter in new[] { 2500, 3500 }) {
			MapManager.self.NowStep = meter;
			for (int i = 0; i < 30; i++) {
				showBox box = Scene.Art("box" + i, null, new Vector3(i * 10, 0, meter)).AddComponent<showBox>();
				RoadTests.Frames(1);
				Assert.True(Near(box.transform.position, piece(box, "nowleftHand").transform.position));
				if (piece(box, "nowHead") != null) {
					Assert.True(Near(box.transform.position, piece(box, "nowrightHand").transform.position));
				}
			}
		}
	}

	[Fact]
	public void StyleTwoAlwaysPlacesAHeadAndSwitchesToTheStyleOfItsSet() {
		Scene s = Scene.Build(0);
		RoadTests.Frames(1);
		MapManager.self.NowStep = 3500;
		FieldInfo style = typeof(showBox).GetField("styleNum", BindingFlags.NonPublic | BindingFlags.Instance);
		FieldInfo head = typeof(showBox).GetField("nowHead", BindingFlags.NonPublic | BindingFlags.Instance);
		HashSet<int> switched = new HashSet<int>();
		// Each run forces styleNum 2 with no head and calls CalAll: a head must land on the box,
		// and if the style switched the head name must match it, oneStone for 0 and twoStone
		// otherwise; both other styles must appear in 60 runs.
		for (int i = 0; i < 60; i++) {
			style.SetValue(s.box, 2);
			head.SetValue(s.box, null);
			s.box.gameObject.SendMessage("CalAll");
			GameObject placed = (GameObject)head.GetValue(s.box);
			Assert.True(placed != null && Near(s.box.transform.position, placed.transform.position));
			int now = (int)style.GetValue(s.box);
			if (now != 2) {
				switched.Add(now);
				Assert.StartsWith(now == 0 ? "oneStone" : "twoStone", placed.name);
			}
		}
		Assert.Equal(2, switched.Count);
	}

	[Fact]
	public void MagnetPullsACoinTowardThePlayerUntilItIsParked() {
		Scene s = Scene.Build(0);
		RoadTests.Frames(1);
		GameObject[] coins = { ObjectPool.self.getObject("coin"), ObjectPool.self.getObject("coin") };
		foreach (GameObject coin in coins) {
			coin.SetActiveRecursively(true);
			coin.transform.position = new Vector3(0, 0, 10);
		}
		RoadTests.Frames(1);
		// magnet is static, so it is set only around the first trigger: that coin moves from z 10
		// to between 3 and 4 in 10 frames while the second stays put.
		player.magnet = true;
		coins[0].SendMessage("OnTriggerEnter", s.player.GetComponent<Collider>());
		player.magnet = false;
		coins[1].SendMessage("OnTriggerEnter", s.player.GetComponent<Collider>());
		RoadTests.Frames(10);
		Assert.InRange(coins[0].transform.position.z, 3, 4);
		Assert.Equal(new Vector3(0, 0, 10), coins[1].transform.position);
		ObjectPool.self.addObject(coins[0]);
		RoadTests.Frames(2);
		Assert.Equal(new Vector3(1000, 1000, 1000), coins[0].transform.position);
	}

	[Fact]
	public void HideStartHidesTheStartTwoSecondsAfterAColliderEnters() {
		Scene.Build(0);
		GameObject start = Scene.Art("start", null, new Vector3(0, 0, 0));
		GameObject child = Scene.Art("sign", start.transform, new Vector3(0, 1, 0));
		HideStart hide = Scene.Art("gate", null, new Vector3(0, 0, 5)).AddComponent<HideStart>();
		hide.start = start;
		// A null collider still starts the timer; 58 frames leave the child shown and 62 hide both
		// start and child.
		hide.gameObject.SendMessage("OnTriggerEnter", null);
		RoadTests.Frames(58);
		Assert.True(child.activeInHierarchy);
		RoadTests.Frames(4);
		Assert.False(start.activeSelf);
		Assert.False(child.activeSelf);
	}

	[Fact]
	public void DeathAnimationSetsSpeedOnceAndPlaysOnEveryEnable() {
		Scene.Build(0);
		GameObject go = Scene.Art("death", null, new Vector3(0, 0, 0));
		// Components are added while inactive, so the first SetActive(true) is the enable that
		// plays.
		go.SetActive(false);
		Animation a = go.AddComponent<Animation>();
		go.AddComponent<DeathAnimation>().anis = new Animation[] { a };
		go.SetActive(true);
		Assert.True(a.isPlaying);
		RoadTests.Frames(1);
		Assert.Equal(2, a["Take 001"].speed);
		Assert.Equal(WrapMode.Once, a["Take 001"].wrapMode);
		// Resetting speed to 1 before re-enabling shows Play runs on each enable but speed 2 is
		// set only once.
		a.Stop();
		a["Take 001"].speed = 1;
		go.SetActive(false);
		go.SetActive(true);
		RoadTests.Frames(1);
		Assert.True(a.isPlaying);
		Assert.Equal(1, a["Take 001"].speed);
	}

	[Fact]
	public void WaterKeepsItsHeightAndFollowsThePlayer() {
		Scene s = Scene.Build(0);
		RoadTests.Frames(1);
		s.player.transform.position = new Vector3(3, 7, 9);
		RoadTests.Frames(1);
		Assert.Equal(new Vector3(3, -2, 9), s.water.transform.position);
	}

	[Fact]
	public void ForwardMoverGoesAlongItsOwnForward() {
		Scene.Build(0);
		GameObject go = Scene.Art("mover", null, new Vector3(1, 2, 3));
		go.transform.rotation = Quaternion.Euler(0, 90, 0);
		go.AddComponent<NewBehaviourScript>();
		// 90 frames are 3 s; facing +x after the yaw, the mover goes from x 1 to 4, one unit a
		// second.
		RoadTests.Frames(90);
		Assert.True(Near(new Vector3(4, 2, 3), go.transform.position));
	}

	[Fact]
	public void VisibilityIsLoggedEveryFrame() {
		Scene.Build(0);
		GameObject go = Scene.Art("seen", null, new Vector3(0, 0, 0));
		go.AddComponent<test>();
		StringWriter log = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(log);
		RoadTests.Frames(1);
		go.renderer.isVisible = true;
		RoadTests.Frames(1);
		Console.SetOut(console);
		// isVisible is a field the test sets; each frame logs one line, so False then True must be
		// adjacent.
		Assert.Contains("False" + Environment.NewLine + "True", log.ToString());
	}

	[Fact]
	public void TurnBoxGivesItsExits() {
		turnBox box = Scene.Art("turn", null, new Vector3(0, 0, 0)).AddComponent<turnBox>();
		box.leftPositionTransform = box.transform;
		Assert.Same(box.transform, box.GetLeftPosition());
		Assert.Null(box.GetRightPosition());
	}

	[Fact]
	public void NameComparerOrdersTransformsByName() {
		ArrayList list = new ArrayList();
		foreach (string name in new[] { "b", "c", "a" }) {
			list.Add(Scene.Art(name, null, new Vector3(0, 0, 0)).transform);
		}
		list.Sort(new GameObjectNameComparer());
		Assert.Equal("abc", ((Transform)list[0]).name + ((Transform)list[1]).name + ((Transform)list[2]).name);
	}

	[Fact]
	public void TapRecordTakesATapAndKeepsNothing() {
		catchbehaviour.TapBehaviour("start");
		Assert.Equal("pyramidrun", catchbehaviour.gameName);
	}

	[Fact]
	public void GamePoolSpawnsPlacesAndReusesKilledObjects() {
		Scene s = Scene.Build(0);
		GamePool pool = s.gamePools[1];
		GameObject a = pool.SpawnGameObject(new Vector3(1, 2, 3), new Vector3(0, 90, 0));
		Assert.True(a.activeSelf);
		Assert.Equal(new Vector3(1, 2, 3), a.transform.position);
		Assert.InRange(a.transform.eulerAngles.y, 89.9f, 90.1f);
		GameObject b = pool.SpawnGameObject(new Vector3(0, 0, 0), new Vector3(0, 90, 0), 1);
		Assert.NotSame(a, b);
		Assert.InRange(b.transform.eulerAngles.y, 89.9f, 90.1f);
		pool.KillTorpedo(a);
		Assert.False(a.activeSelf);
		// Once KillTorpedo deactivates a, the next coin spawn reuses it and applies the scale.
		GameObject c = pool.CoinSpawnGameObject(new Vector3(0, 0, 0), new Vector3(0, 0, 0), new Vector3(2, 2, 2));
		Assert.Same(a, c);
		Assert.Equal(new Vector3(2, 2, 2), c.transform.localScale);
	}
}
