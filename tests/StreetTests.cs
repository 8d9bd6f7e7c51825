/*
 * Checks how MapManager lays streets and their side pieces, how TriggerEnd advances and recycles
 * them, and how pieces show coins, skills and bridges. Tests count live objects with
 * FindObjectsOfType and follow a side with Chain; parked objects sit at (1000,1000,1000).
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class StreetTests {
	static readonly Vector3 parked = new Vector3(1000, 1000, 1000);

	static StreetUtil[] Streets() {
		return Object.FindObjectsOfType<StreetUtil>();
	}

	static bool Near(Vector3 a, Vector3 b) {
		return Program.Near(a, b);
	}

	// The live pieces chained from a point, each one's start on the previous one's end.
	static List<RoadUtil> Chain(Vector3 at) {
		List<RoadUtil> chain = new List<RoadUtil>();
		RoadUtil next;
		// Only pieces with an ObjectUtil are followed, and pieces already listed are skipped so a
		// closed loop cannot repeat forever.
		while ((next = System.Array.Find(Object.FindObjectsOfType<RoadUtil>(), r => r.GetComponent<ObjectUtil>() && Near(r.m_start.position, at) && !chain.Contains(r))) != null) {
			chain.Add(next);
			at = next.m_end.position;
		}
		return chain;
	}

	[Fact]
	public void StartPlacesAStreetOnTheStartPointWithThreePiecesOnEachSide() {
		Scene.Build(0);
		// Ten frames let the start lay one turn1 street at the origin for teach id 0, with three
		// pieces a side and six in all.
		RoadTests.Frames(10);
		StreetUtil street = Assert.Single(Streets());
		Assert.Equal("turn1", street.tag);
		Assert.True(Near(Vector3.one * 0, street.myRoadUtil.m_start.position));
		Assert.Equal(3, Chain(street.side1.position).Count);
		Assert.Equal(3, Chain(street.side2.position).Count);
		Assert.Equal(6, Object.FindObjectsOfType<ObjectUtil>().Length);
	}

	[Fact]
	public void AnyOtherTeachIdStartsAtTheSecondStartPoint() {
		Scene.Build(1);
		RoadTests.Frames(10);
		Assert.True(Near(MapManager.self.startPoint1.position, Assert.Single(Streets()).myRoadUtil.m_start.position));
	}

	[Fact]
	public void RestartParksTheLiveStreetsAndPiecesAndStartsAgain() {
		Scene.Build(0);
		RoadTests.Frames(10);
		StreetUtil first = Streets()[0];
		// One trigger adds a street; StartInitRoads must bring it back to one turn1 street,
		// NowStep 0 and six pieces.
		MapManager.self.TriggerEnd(first.side1.GetChild(0).gameObject);
		RoadTests.Frames(10);
		Assert.Equal(2, Streets().Length);
		MapManager.self.StartInitRoads();
		RoadTests.Frames(30);
		StreetUtil street = Assert.Single(Streets());
		Assert.Equal("turn1", street.tag);
		Assert.Equal(0, MapManager.self.NowStep);
		Assert.Equal(6, Object.FindObjectsOfType<ObjectUtil>().Length);
		Assert.Equal(6, Chain(street.side1.position).Count + Chain(street.side2.position).Count);
	}

	[Fact]
	public void EndTriggerPlacesTheNextStreetAtTheEndOfThatSideAndRetiresTheOldest() {
		Scene.Build(0);
		RoadTests.Frames(10);
		StreetUtil first = Streets()[0];
		List<RoadUtil> side2 = Chain(first.side2.position);
		// Each TriggerEnd adds 10 to NowStep and StepIncrease adds 10 more, so 10, 20, then 40;
		// the new street starts where the triggered side's third piece ends.
		MapManager.self.TriggerEnd(first.side2.GetChild(0).gameObject);
		Assert.Equal(10, MapManager.self.NowStep);
		RoadTests.Frames(10);
		StreetUtil second = System.Array.Find(Streets(), s => s != first);
		Assert.True(Near(side2[2].m_end.position, second.myRoadUtil.m_start.position));
		Assert.True(first.IsTriggered());

		// Triggering the other side of the same street adds no street.
		MapManager.self.TriggerEnd(first.side1.GetChild(0).gameObject);
		RoadTests.Frames(10);
		Assert.Equal(20, MapManager.self.NowStep);
		Assert.Equal(2, Streets().Length);

		// A trigger on the second street retires the first: parked, inactive and untriggered,
		// leaving two streets and twelve pieces.
		MapManager.self.TriggerEnd(second.side1.GetChild(0).gameObject);
		MapManager.self.StepIncrease();
		Assert.Equal(40, MapManager.self.NowStep);
		RoadTests.Frames(20);
		Assert.Equal(2, Streets().Length);
		Assert.False(first.gameObject.activeSelf);
		Assert.Equal(parked, first.transform.position);
		Assert.False(first.IsTriggered());
		Assert.Equal(12, Object.FindObjectsOfType<ObjectUtil>().Length);
	}

	[Fact]
	public void PiecesShowCoinsAtTheMarkersAndSkillsAtTheMarkerAndReturnThemOnDisable() {
		Scene.Build(0);
		RoadTests.Frames(1);
		GameObject piece = ObjectPool.self.getObject("normal1");
		piece.SetActive(true);
		piece.transform.rotation = Quaternion.Euler(0, 90, 0);
		RoadUtil road = piece.GetComponent<RoadUtil>();
		ObjectUtil util = piece.GetComponent<ObjectUtil>();
		// With the piece turned 90 degrees, each of the three coins must sit on its coin marker
		// child and the skill on the skill marker, facing the same way.
		road.ShowCoin(true);
		road.ShowSkill(true);
		CoinMove[] coins = Object.FindObjectsOfType<CoinMove>();
		Assert.Equal(3, coins.Length);
		for (int i = 0; i < 3; i++) {
			Assert.True(Near(util.coin.transform.GetChild(i).position, coins[i].transform.position));
		}
		Renderer skill = System.Array.Find(Object.FindObjectsOfType<Renderer>(), r => r.tag.StartsWith("skill"));
		Assert.True(Near(util.skill.transform.position, skill.transform.position));
		Assert.True(Near(util.skill.transform.forward, skill.transform.forward));

		// Returning the piece must take its coins and skill with it, with the coins parked.
		ObjectPool.self.addObject(piece);
		Assert.Empty(Object.FindObjectsOfType<CoinMove>());
		Assert.False(skill.gameObject.activeSelf);
		Assert.Equal(parked, coins[0].transform.position);
	}

	[Fact]
	public void SkillPickupsAreDrawnFromAllFourTags() {
		Scene.Build(0);
		HashSet<string> tags = new HashSet<string>();
		GameObject piece = ObjectPool.self.getObject("trap3");
		// Sixty show-and-return rounds on one piece must draw all four skill tags.
		for (int i = 0; i < 60; i++) {
			piece.SetActive(true);
			piece.GetComponent<RoadUtil>().ShowSkill(true);
			tags.Add(System.Array.Find(Object.FindObjectsOfType<Renderer>(), r => r.tag.StartsWith("skill")).tag);
			ObjectPool.self.addObject(piece);
		}
		Assert.Equal(new HashSet<string> { "skill1", "skill2", "skill3", "skill4" }, tags);
	}

	[Fact]
	public void APieceWithNoCoinMarkersShowsNoCoins() {
		Scene.Build(0);
		RoadTests.Frames(1);
		GameObject piece = ObjectPool.self.getObject("normal1");
		ObjectUtil util = piece.GetComponent<ObjectUtil>();
		// Detaching every coin marker leaves ShowCoins nothing to place.
		while (util.coin.transform.GetChildCount() > 0) {
			util.coin.transform.GetChild(0).parent = null;
		}
		piece.SetActive(true);
		util.ShowCoins(true);
		Assert.Empty(Object.FindObjectsOfType<CoinMove>());
		ObjectPool.self.addObject(piece);
		Assert.False(piece.activeSelf);
	}

	[Fact]
	public void BridgesFollowTheSettingWhileThePieceIsEnabled() {
		Scene.Build(0);
		// showBridge is set before enabling, so the trap's bridge starts shown; bridgeDelegate
		// toggles it only while the trap is enabled, and once pooled a true call leaves it hidden.
		buttoncontrol.buttoncontrolScript.showBridge = true;
		GameObject trap = ObjectPool.self.getObject("trap1");
		GameObject normal = ObjectPool.self.getObject("normal1");
		normal.SetActive(true);
		trap.SetActive(true);
		GameObject bridge = trap.GetComponent<ObjectUtil>().bridge;
		Assert.True(bridge.activeSelf);
		ObjectPool.self.bridgeDelegate(false);
		Assert.False(bridge.activeSelf);
		ObjectPool.self.bridgeDelegate(true);
		Assert.True(bridge.activeSelf);
		ObjectPool.self.addObject(trap);
		ObjectPool.self.bridgeDelegate(true);
		Assert.False(bridge.activeSelf);
	}

	[Fact]
	public void StreetSidesChainPiecesAndGiveTheChosenSidesEnd() {
		Scene.Build(0);
		RoadTests.Frames(1);
		// A level-change street chains its pieces from level2Pivot, the others from side1.
		StreetUtil level = Begin("turn_level1to2", "scene2_normal");
		Assert.Equal(3, Chain(level.level2Pivot.transform.position).Count);
		StreetUtil plain = Begin("turn_level2to3", "normal3");
		Assert.Equal(3, Chain(plain.side1.position).Count);
		StreetUtil turn = Begin("turn1", "normal1");
		Assert.False(turn.IsTriggered());
		// TriggerRoad picks side 1 or 2; GetEndLocation and GetEndRotation then give the end of
		// that side's third piece.
		turn.TriggerRoad(1);
		Assert.True(turn.IsTriggered());
		Assert.True(Near(Chain(turn.side1.position)[2].m_end.position, turn.GetEndLocation()));
		turn.TriggerRoad(2);
		List<RoadUtil> side2 = Chain(turn.side2.position);
		Assert.True(Near(side2[2].m_end.position, turn.GetEndLocation()));
		Assert.True(Near(side2[2].m_end.forward, turn.GetEndRotation() * Vector3.forward));

		// recycleRoads clears the triggered flag at once; within ten frames the pieces are
		// inactive and side1 chains nothing.
		turn.StartCoroutine(turn.recycleRoads());
		Assert.False(turn.IsTriggered());
		RoadTests.Frames(10);
		Assert.All(side2, r => Assert.False(r.gameObject.activeSelf));
		Assert.Empty(Chain(turn.side1.position));
	}

	/// <summary>
	/// Takes a street of the given tag from the pool and lays three pieces of one tag: one frame
	/// lets the street start, and eight let createNextRoad place them.
	/// </summary>
	static StreetUtil Begin(string tag, string piece) {
		StreetUtil street = ObjectPool.self.getObject(tag).GetComponent<StreetUtil>();
		street.gameObject.SetActive(true);
		RoadTests.Frames(1);
		List<NewRoadInfo> infos = new List<NewRoadInfo>();
		for (int i = 0; i < 3; i++) {
			infos.Add(new NewRoadInfo());
			infos[i].Tag = piece;
		}
		street.StartCoroutine(street.createNextRoad(infos));
		RoadTests.Frames(8);
		return street;
	}
}
