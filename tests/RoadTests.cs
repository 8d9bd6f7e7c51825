/*
 * Checks road generation and the prefab pool, and supplies Frames, the 1/30 s stepper the other
 * test classes use. Parallel runs are off for the assembly because the tests share static
 * singletons such as RoadManager.self and ObjectPool.self.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class RoadTests {
	internal static void Frames(int count) {
		for (int i = 0; i < count; i++) {
			Engine.Step(1 / 30f);
		}
	}

	[Fact]
	public void PieceChoiceFollowsTheLevelsAndSegmentPatterns() {
		Scene.Build(0);
		RoadManager rm = RoadManager.self;
		int level = 1;
		for (int call = 0; call < 27; call++) {
			float step = rm.m_step;
			List<NewRoadInfo> infos = new List<NewRoadInfo>();
			rm.generateNextRoad(infos);
			// Below step 1000 the level is step/250+1, so step 600 gives 3; later it changes only
			// on call 25 and stays 1 or 2. The first tag is the level's turn, or turn_levelXtoY
			// after a change.
			if (step < 1000) {
				Assert.Equal((int)step / 250 + 1, rm.m_curLevel);
			} else {
				Assert.Equal(call == 25, rm.m_curLevel != level);
				Assert.Contains(rm.m_curLevel, new[] { 1, 2 });
			}
			string entrance = rm.m_curLevel == level ? Scene.Turns[level - 1] : "turn_level" + level + "to" + rm.m_curLevel;
			Assert.Equal(entrance, infos[0].Tag);
			string n = Scene.Normals[rm.m_curLevel - 1], t = Scene.Traps[rm.m_curLevel - 1];
			string[] patterns = step < 1000 ? new[] { n + n + n, n + t + n } : new[] { t + t + n, t + n + t };
			Assert.Contains(string.Concat(infos.Skip(1).Select(i => i.Tag)), patterns);
			Assert.Equal(4, infos.Count);
			level = rm.m_curLevel;
		}
	}

	[Fact]
	public void CoinsComeInPairsAndSkillsOnTheTwelfthPieceThenEveryEleventh() {
		Scene.Build(0);
		List<NewRoadInfo> infos = new List<NewRoadInfo>();
		for (int call = 0; call < 6; call++) {
			RoadManager.self.generateNextRoad(infos);
		}
		for (int j = 0; j < infos.Count; j++) {
			// Six calls give 24 pieces: coins on the last two of every four (j%4 of 2 or 3),
			// skills only at 11 and 22.
			Assert.Equal(j % 4 > 1, infos[j].ShowCoin);
			Assert.Equal(j == 11 || j == 22, infos[j].ShowSkill);
		}
	}

	[Fact]
	public void PoolMakesTheCountInThePrefabNameThenNewInactiveInstances() {
		Scene.Build(0);
		ObjectPool pool = ObjectPool.self;
		var dics = (Dictionary<string, List<GameObject>>)typeof(ObjectPool).GetField("dics", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(pool);
		// The start count comes from the prefab name, coin30 giving 30; beyond it getObject makes
		// an inactive instance parked at (1000,1000,1000).
		Assert.Equal(30, dics["coin"].Count);
		Assert.Equal(4, dics["trap1"].Count);
		GameObject first = pool.getObject("coin");
		Assert.Equal("coin30(Clone)", first.name);
		for (int i = 1; i < 30; i++) {
			pool.getObject("coin");
		}
		GameObject extra = pool.getObject("coin");
		Assert.False(extra.activeSelf);
		Assert.Equal(new Vector3(1000, 1000, 1000), extra.transform.position);
		Assert.Null(pool.getObject("none"));

		first.SetActiveRecursively(true);
		first.transform.position = new Vector3(1, 2, 3);
		pool.addObject(first);
		Assert.False(first.activeSelf);
		Assert.Equal(new Vector3(1000, 1000, 1000), first.transform.position);
		Assert.Same(first, pool.getObject("coin"));
	}
}
