/*
 * Assembles the scene in code. Street, piece, coin and skill prefabs go to ObjectPool, and
 * reflection fills RoadManager's per-level tag fields and the allcontrol and teachPic GameObject
 * fields by field name. The player, camera, water, box, notice, web and button objects are then
 * wired together. Every root is created inactive and kept in roots, so each component gets its
 * fields before it wakes. The last loop activates the roots in creation order, which is the order
 * their Awake and OnEnable run.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds the game's scene in code, as the engine would load it: each object stays inactive while
/// its fields are set, then the scene's objects are activated in order. Prefabs stay inactive. Art
/// is a blank placeholder: an object with a Renderer and nothing more.
/// </summary>
public class Scene {
	/// <summary>
	/// Index level-1 of Turns, Normals and Traps holds the tag used for that level; each name in
	/// Levels, minus its "turn_" prefix, is also a RoadManager field name.
	/// </summary>
	public static readonly string[] Turns = { "turn1", "scene2_turn", "turn3", "turn4" };
	public static readonly string[] Levels = { "turn_level1to2", "turn_level2to3", "turn_level3to4", "turn_level4to1", "turn_level4to2", "turn_level2to1", "turn_level1to3" };
	public static readonly string[] Normals = { "normal1", "scene2_normal", "normal3", "normal4" };
	public static readonly string[] Traps = { "trap1", "scene2_trap", "trap3", "trap4" };
	public static readonly string[] Colors = { "red", "blue", "yellow" };

	public GameObject player;
	public smoothfollow follow;
	public waterFollowMan water;
	public showBox box;
	public JsonParse notice;
	public web web;
	public teachPic teach;
	public ButtonShine shine;
	public ButtonShine2 shine2;
	public GamePool[] gamePools = new GamePool[3];
	List<GameObject> roots = new List<GameObject>();

	public static Scene Build(int teachId) {
		// Empties the engine's lists first, so every Build starts from no objects.
		Engine.Reset();
		Scene s = new Scene();
		List<GameObject> prefabs = new List<GameObject>();
		foreach (string tag in Turns) {
			prefabs.Add(Street(tag, true));
		}
		foreach (string tag in Levels) {
			prefabs.Add(Street(tag, false));
		}
		foreach (string tag in Normals) {
			prefabs.Add(Piece(tag, false));
		}
		foreach (string tag in Traps) {
			prefabs.Add(Piece(tag, true));
		}
		GameObject coin = Prefab("coin30", "coin");
		coin.AddComponent<Collider>();
		// coin is a public field, so a clone's CoinMove.coin is remapped to the clone's own
		// transform, not the prefab's.
		coin.AddComponent<CoinMove>().coin = coin.transform;
		prefabs.Add(coin);
		for (int i = 1; i <= 4; i++) {
			// Named skill101 to skill401 and tagged skill1 to skill4; Program matches these tags
			// by their "skill" prefix.
			prefabs.Add(Prefab("skill" + i + "01", "skill" + i));
		}

		s.Root("ObjectPool").AddComponent<ObjectPool>().prefabs = prefabs.ToArray();
		RoadManager roads = s.Root("RoadManager").AddComponent<RoadManager>();
		string[][] sets = { Turns, Normals, Traps };
		for (int level = 1; level <= 4; level++) {
			// Each level field gets a one-element array, e.g. turn2 = { "scene2_turn" } and
			// normal2 = { "scene2_normal" }.
			typeof(RoadManager).GetField("turn" + level).SetValue(roads, new string[] { Turns[level - 1] });
			typeof(RoadManager).GetField("normal" + level).SetValue(roads, new string[] { Normals[level - 1] });
			typeof(RoadManager).GetField("trap" + level).SetValue(roads, new string[] { Traps[level - 1] });
		}
		foreach (string tag in Levels) {
			// Substring(5) drops "turn_": "turn_level1to2" sets field level1to2 to the full tag.
			typeof(RoadManager).GetField(tag.Substring(5)).SetValue(roads, tag);
		}

		s.player = s.Root("Player");
		s.player.tag = "Player";
		s.player.AddComponent<player>();
		s.player.AddComponent<Collider>();
		buttoncontrol buttons = s.Root("buttoncontrol").AddComponent<buttoncontrol>();
		buttons.myplayer = s.player;
		buttons.teachId = teachId;
		MapManager map = s.Root("MapManager").AddComponent<MapManager>();
		map.startPoint0 = Node("startPoint0", map.transform, new Vector3(0, 0, 0), 0).transform;
		map.startPoint1 = Node("startPoint1", map.transform, new Vector3(0, 0, 100), 0).transform;
		s.water = s.Root("water").AddComponent<waterFollowMan>();
		s.water.transform.position = new Vector3(0, -2, 0);
		s.follow = s.Root("camera").AddComponent<smoothfollow>();
		s.follow.target = s.player.transform;
		s.follow.iflook = true;

		// Each public static GameObject of allcontrol becomes an inactive root named after its
		// field, e.g. headone1, which is how Program finds the box pieces by name.
		foreach (FieldInfo f in typeof(allcontrol).GetFields(BindingFlags.Public | BindingFlags.Static)) {
			f.SetValue(null, s.Root(f.Name));
		}
		s.box = s.Root("box").AddComponent<showBox>();
		s.box.transform.position = new Vector3(0, 0, 30);
		s.notice = s.Root("JsonParse").AddComponent<JsonParse>();
		s.web = s.Root("web").AddComponent<web>();
		s.web.mybuttoncontrol = buttons;

		s.teach = s.Root("teachPic").AddComponent<teachPic>();
		float x = 0;
		// Every GameObject field gets an art object laid out along x at 0, 1, 2 and so on; these
		// have no parent and are not in roots, so they are active from creation.
		foreach (FieldInfo f in typeof(teachPic).GetFields()) {
			if (f.FieldType == typeof(GameObject)) {
				f.SetValue(s.teach, Art(f.Name, null, new Vector3(x++, 0, 0)));
			}
		}
		s.shine = s.Root("ButtonShine").AddComponent<ButtonShine>();
		s.shine2 = s.Root("ButtonShine2").AddComponent<ButtonShine2>();
		for (int i = 0; i < 3; i++) {
			// One flyer prefab per color; a pool's tag is its color name, and index i matches the
			// flyer's colorNum.
			GameObject flyer = Prefab("coin_" + Colors[i], "Untagged");
			flyer.AddComponent<coinChange>().colorNum = i;
			GameObject pool = s.Root("GamePool_" + Colors[i]);
			pool.tag = Colors[i];
			s.gamePools[i] = pool.AddComponent<GamePool>();
			s.gamePools[i].torpedoPrefab = flyer;
		}

		foreach (GameObject go in s.roots) {
			go.SetActive(true);
		}
		return s;
	}

	GameObject Root(string name) {
		GameObject go = Prefab(name, "Untagged");
		roots.Add(go);
		return go;
	}

	/// <summary>
	/// Inactive from the start, so adding components runs no Awake until the object or a clone of
	/// it is activated.
	/// </summary>
	static GameObject Prefab(string name, string tag) {
		GameObject go = new GameObject(name);
		go.SetActive(false);
		go.tag = tag;
		go.AddComponent<Renderer>();
		return go;
	}

	public static GameObject Art(string name, Transform parent, Vector3 position) {
		GameObject go = Node(name, parent, position, 0);
		go.AddComponent<Renderer>();
		return go;
	}

	/// <summary>
	/// The parent is set before the local values because setting parent keeps the world position; a
	/// node's own active flag stays on, so it follows its parent.
	/// </summary>
	static GameObject Node(string name, Transform parent, Vector3 position, float yaw) {
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = position;
		go.transform.localRotation = Quaternion.Euler(0, yaw, 0);
		return go;
	}

	// A junction 10 long: side 1 turns left and side 2 right; a level change has one side and a
	// pivot 5 below. Each side holds its end trigger.
	static GameObject Street(string tag, bool turn) {
		GameObject go = Prefab(tag + "03", tag);
		StreetUtil su = go.AddComponent<StreetUtil>();
		su.myRoadUtil = Road(go, 10);
		su.side1 = Node("side1", go.transform, new Vector3(turn ? -5 : 0, 0, 10), turn ? -90 : 0).transform;
		// end1 sits at its side's origin and is the side's first child, which Program reads with
		// GetChild(0).
		Node("end1", su.side1, new Vector3(0, 0, 0), 0);
		if (turn) {
			su.side2 = Node("side2", go.transform, new Vector3(5, 0, 10), 90).transform;
			Node("end2", su.side2, new Vector3(0, 0, 0), 0);
		} else {
			su.level2Pivot = Node("level2Pivot", go.transform, new Vector3(0, -5, 10), 0);
		}
		return go;
	}

	// A straight piece 20 long with three coin markers, a skill marker, and a bridge on traps.
	static GameObject Piece(string tag, bool trap) {
		GameObject go = Prefab(tag + "04", tag);
		Road(go, 20);
		ObjectUtil ou = go.AddComponent<ObjectUtil>();
		// Coin markers coin1 to coin3 sit 1 up at z 5, 10 and 15, the skill marker at z 12, and a
		// trap's bridge midway at z 10.
		ou.coin = Node("coin", go.transform, new Vector3(0, 0, 0), 0);
		for (int i = 1; i <= 3; i++) {
			Node("coin" + i, ou.coin.transform, new Vector3(0, 1, 5 * i), 0);
		}
		ou.other = Art("other", go.transform, new Vector3(2, 0, 10));
		ou.skill = Node("skill", go.transform, new Vector3(0, 1, 12), 0);
		if (trap) {
			ou.bridge = Art("bridge", go.transform, new Vector3(0, 0, 10));
		}
		return go;
	}

	static RoadUtil Road(GameObject go, float length) {
		RoadUtil ru = go.AddComponent<RoadUtil>();
		// m_start is at the object's origin and m_end is length ahead on z: 10 for streets and 20
		// for pieces.
		ru.m_start = Node("start", go.transform, new Vector3(0, 0, 0), 0).transform;
		ru.m_end = Node("end", go.transform, new Vector3(0, 0, length), 0).transform;
		return ru;
	}
}
