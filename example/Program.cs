/*
 * Drives the game without a player at the keys. Each fixed 1/30 s frame, it compares the live
 * StreetUtil and ObjectUtil components with the previous frame to find ones newly placed or moved.
 * The newest street becomes the target, and after a ten-frame pause the player walks at 40 units
 * per simulated second to that street's end trigger, where MapManager.TriggerEnd is called. The
 * box pieces are reported on the first frame and the free-coins button is tapped on the second.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;

/// <summary>
/// Does the host's part: builds the scene, steps frames, runs the player to each street's end
/// trigger and delivers it as the player's collision would, taps the free-coins button once, and
/// prints a line for each event.
/// </summary>
public static class Program {
	const float frameTime = 1 / 30f;
	const float speed = 40;

	public static void Main(string[] args) {
		Scene scene = Scene.Build(0);
		Transform player = scene.player.transform;
		Dictionary<StreetUtil, Vector3> streets = new Dictionary<StreetUtil, Vector3>();
		Dictionary<ObjectUtil, Vector3> pieces = new Dictionary<ObjectUtil, Vector3>();
		int placed = 0;
		StreetUtil target = null;
		int wait = 0;
		bool side2 = false, noticed = false;
		Stopwatch clock = Stopwatch.StartNew();
		// Keeps looping while fewer than ten streets are placed, or while the notice is unread and
		// less than ten real seconds have passed.
		for (int frame = 1; placed < 10 || !noticed && clock.Elapsed.TotalSeconds < 10; frame++) {
			Engine.Step(frameTime);
			foreach (StreetUtil su in Placed(streets)) {
				placed++;
				target = su;
				wait = 10;
				Console.WriteLine("street {0} at {1} level {2} meters {3}", su.tag, su.transform.position, RoadManager.self.m_curLevel, allcontrol.GetMeter());
			}
			foreach (ObjectUtil ou in Placed(pieces)) {
				PrintPiece(ou);
			}
			if (frame == 1) {
				foreach (Renderer r in UnityEngine.Object.FindObjectsOfType<Renderer>()) {
					if ((r.name.Contains("Stone") || r.name.StartsWith("head")) && Near(r.transform.position, scene.box.transform.position)) {
						Console.WriteLine("box piece {0} at {1} facing {2}", r.name, r.transform.position, r.transform.forward);
					}
				}
			}
			if (frame == 2) {
				scene.web.getfree();
				Console.WriteLine("getfree tapped: stored xuleurl is \"{0}\"", scene.web.getstring());
			}
			if (!noticed && scene.notice.message2 != null) {
				noticed = true;
				JsonParse n = scene.notice;
				Console.WriteLine("notice: success {0}; id {1} action {2} message \"{3}\" forceAction {4} pic {5}; id {6} action {7} message \"{8}\"",
					n.success, n.id1, n.action1, n.message1, n.forceAction1, n.pic, n.id2, n.action2, n.message2);
			}
			// On the placing frame wait drops to 9, so the walk begins ten frames later, when it
			// reaches -1; once the tenth street is placed the player stops moving.
			if (target != null && placed < 10 && --wait < 0) {
				// The end node is the side's only child. side2 flips after every street, but a
				// street without side2, such as a level change, falls back to side1.
				Transform end = (side2 && target.side2 != null ? target.side2 : target.side1).GetChild(0);
				Vector3 gap = end.position - player.position;
				// 40 × 1/30 ≈ 1.33 units per frame; the last step snaps exactly onto the end
				// before the trigger is delivered.
				float step = speed * frameTime;
				if (gap.magnitude <= step) {
					player.position = end.position;
					side2 = !side2;
					target = null;
					MapManager.self.TriggerEnd(end.gameObject);
				} else {
					player.forward = gap;
					player.position = player.position + gap * (step / gap.magnitude);
				}
			}
		}
		Console.WriteLine("summary: {0} streets placed, meters {1}, level {2}, notice {3}", placed, allcontrol.GetMeter(), RoadManager.self.m_curLevel, noticed ? "read" : "not read");
	}

	static void PrintPiece(ObjectUtil ou) {
		int coins = 0;
		foreach (CoinMove c in UnityEngine.Object.FindObjectsOfType<CoinMove>()) {
			for (int i = 0; i < ou.coin.transform.GetChildCount(); i++) {
				coins += Near(c.transform.position, ou.coin.transform.GetChild(i).position) ? 1 : 0;
			}
		}
		string skill = "";
		foreach (Renderer r in UnityEngine.Object.FindObjectsOfType<Renderer>()) {
			if (r.tag.StartsWith("skill") && Near(r.transform.position, ou.skill.transform.position)) {
				skill = " and " + r.tag;
			}
		}
		if (coins > 0 || skill != "") {
			Console.WriteLine("piece {0} at {1} with {2} coins{3}", ou.tag, ou.transform.position, coins, skill);
		}
	}

	public static bool Near(Vector3 a, Vector3 b) {
		return (a - b).magnitude < 0.01f;
	}

	// The components that became active or moved since the last frame.
	static List<T> Placed<T>(Dictionary<T, Vector3> seen) where T : Component {
		List<T> placed = new List<T>();
		T[] live = UnityEngine.Object.FindObjectsOfType<T>();
		Dictionary<T, Vector3> last = new Dictionary<T, Vector3>(seen);
		seen.Clear();
		foreach (T c in live) {
			Vector3 p;
			// An object missing from the last frame counts as placed, so one deactivated and
			// reused from a pool is reported again even at the same spot.
			if (!last.TryGetValue(c, out p) || !Near(p, c.transform.position)) {
				placed.Add(c);
			}
			seen[c] = c.transform.position;
		}
		return placed;
	}
}
