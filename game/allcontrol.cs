using UnityEngine;

/// <summary>
/// Holds the shared obstacle pieces that showBox moves into place, and the distance run.
/// </summary>
public class allcontrol : MonoBehaviour {
	public static GameObject headone1,headone2,headone3,headone4,headone5,oneStone1,oneStone2,oneStone3,oneStone4;
	public static GameObject headtwo1,headtwo2,headtwo3,headtwo4,headtwo5,twoStone1,twoStone2,twoStone3;
	public static GameObject headthree1,headthree2,headthree3,headthree4,headthree5,threeStone1,threeStone2,threeStone3;
	
	public static int GetMeter(){
		return MapManager.self.NowStep;
	}
}
