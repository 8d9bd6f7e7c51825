/*
 * Drives the tutorial hints, the button shine and a pooled coin's pickup flight through fixed
 * frames, then checks renderer alpha, transforms and active flags. Each test builds its own scene
 * and advances it with RoadTests.Frames at 1/30 s, so 30 frames stand for one second.
 */
using System;
using UnityEngine;
using Xunit;

public class InterfaceTests {
	/// <summary>
	/// Fades here may overshoot: the tests take alpha above 1 or below 0 as the end of a fade in or
	/// out.
	/// </summary>
	static float Alpha(GameObject go) {
		return go.renderer.material.color.a;
	}

	/// <summary>
	/// Caps the wait at 300 frames, ten seconds, then asserts the condition, so a stage that never
	/// gets there fails instead of hanging.
	/// </summary>
	static void FramesUntil(Func<bool> done) {
		for (int i = 0; i < 300 && !done(); i++) {
			RoadTests.Frames(1);
		}
		Assert.True(done());
	}

	[Fact]
	public void EachTutorialStageFadesInHoldsFadesOutAndCanStartAgain() {
		Scene s = Scene.Build(0);
		teachPic t = s.teach;
		RoadTests.Frames(30);
		Assert.Equal(0, Alpha(t.ziti3_1_o));
		Action[] stages = { t.SetTeach1_1, t.SetTeach1_2, t.SetTeach1_3, t.SetTeach2_1, t.SetTeach3_2, t.SetTeach4_3, t.SetTeach5 };
		GameObject[] hints = { t.ziti1_1_o, t.jiantou_left, t.jiantou_right, t.ziti4_1_o, t.jiantou_down, t.jiantou_up, t.phone };
		// Each stage is reset, started, faded in and out, and left for 40 frames, then started
		// again; 5 frames later its hint must be partly visible, so a finished stage can rerun.
		for (int i = 0; i < stages.Length; i++) {
			GameObject hint = hints[i];
			t.Reste();
			stages[i]();
			FramesUntil(() => Alpha(hint) > 1);
			FramesUntil(() => Alpha(hint) < 0);
			RoadTests.Frames(40);
			stages[i]();
			RoadTests.Frames(5);
			Assert.InRange(Alpha(hint), 0.1f, 1);
		}
		t.Reste();
		// Stage 6 ends with its hints deactivated, not just faded out.
		t.SetTeach6();
		FramesUntil(() => Alpha(t.ziti3_1_o) > 1);
		FramesUntil(() => !t.ziti1_1_o.activeSelf);
		Assert.False(t.phone.activeSelf);
		Assert.False(t.ziti3_1_o.activeSelf);
	}

	[Fact]
	public void ArrowsSlideThePhoneRocksAndResteUndoesTheSlides() {
		Scene s = Scene.Build(0);
		teachPic t = s.teach;
		Vector3 left = t.jiantou_left.transform.position, right = t.jiantou_right.transform.position;
		Vector3 up = t.jiantou_up.transform.position, down = t.jiantou_down.transform.position;
		Assert.NotEqual(left, right);
		t.SetTeach1_2();
		t.SetTeach1_3();
		t.SetTeach3_2();
		t.SetTeach4_3();
		RoadTests.Frames(20);
		Assert.True(t.jiantou_left.transform.position.x < left.x);
		Assert.True(t.jiantou_right.transform.position.x > right.x);
		Assert.True(t.jiantou_down.transform.position.y < down.y);
		Assert.True(t.jiantou_up.transform.position.y > up.y);
		t.Reste();
		Assert.Equal(new[] { left, right, up, down }, new[] { t.jiantou_left.transform.position, t.jiantou_right.transform.position, t.jiantou_up.transform.position, t.jiantou_down.transform.position });

		t.SetTeach5();
		float high = 0, low = 0;
		// 90 steps of 0.031 s span about 2.8 s; the rotation's x component must pass both +0.5 and
		// -0.5.
		for (int i = 0; i < 90; i++) {
			Engine.Step(0.031f);
			high = Math.Max(high, t.phone.transform.rotation.x);
			low = Math.Min(low, t.phone.transform.rotation.x);
		}
		Assert.True(high > 0.5f && low < -0.5f);
	}

	[Fact]
	public void ButtonShinePulsesForTwoSecondsAndButtonShine2Always() {
		Scene s = Scene.Build(0);
		RoadTests.Frames(1);
		Assert.Equal(1.1f, Alpha(s.shine.gameObject));
		s.shine.SetBegin();
		float low = 2, high = 0;
		// 58 frames, just under two seconds, catch the lowest and highest pulse alpha; 3 frames
		// later the shine must hold still while shine2 keeps changing.
		for (int i = 0; i < 58; i++) {
			RoadTests.Frames(1);
			low = Math.Min(low, Alpha(s.shine.gameObject));
			high = Math.Max(high, Alpha(s.shine.gameObject));
		}
		Assert.InRange(low, 0.15f, 0.3f);
		Assert.InRange(high, 1.05f, 1.25f);
		RoadTests.Frames(3);
		float stopped = Alpha(s.shine.gameObject);
		RoadTests.Frames(5);
		Assert.Equal(stopped, Alpha(s.shine.gameObject));
		float pulse = Alpha(s.shine2.gameObject);
		RoadTests.Frames(1);
		Assert.NotEqual(pulse, Alpha(s.shine2.gameObject));
	}

	[Fact]
	public void CoinFliesTowardTheEndGrowingAndGoesBackToItsPoolAfterTwoSeconds() {
		Scene s = Scene.Build(0);
		GamePool pool = s.gamePools[2];
		GameObject coin = pool.SpawnGameObject(new Vector3(0, 0, 0), new Vector3(0, 0, 0));
		coin.GetComponent<coinChange>().setBegin();
		Vector3 start = coin.transform.position, end = new Vector3(0.489f, 64.68f, -21.4f);
		RoadTests.Frames(30);
		Assert.InRange((end - coin.transform.position).magnitude, 0, (end - start).magnitude * 0.7f);
		Assert.InRange(coin.transform.localScale.x, 0.002f, 0.005f);
		Assert.True(coin.activeSelf);
		RoadTests.Frames(31);
		Assert.False(coin.activeSelf);
		Assert.Same(coin, pool.SpawnGameObject(new Vector3(0, 0, 0), new Vector3(0, 0, 0)));
	}
}
