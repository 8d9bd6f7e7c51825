/*
 * Plain data for one planned road piece: the pool tag to fetch, whether to show coins or a skill
 * pickup, and a location and rotation.
 */
using UnityEngine;

public class NewRoadInfo {
	
	private string tag;
	private Vector3 location;
	private Quaternion rot;
	private bool showCoin;
	private bool showSkill;

	public Vector3 Location{
		get{return location;}
		set{location = value;}
	}
	
	public Quaternion Rot{
		get{return rot;}
		set{rot = value;}
	}
	
	public bool ShowCoin{
		get{return showCoin;}
		set{showCoin = value;}
	}
	
	public bool ShowSkill{
		get{return showSkill;}
		set{showSkill = value;}
	}
	
	public string Tag{
		get{return tag;}
		set{tag = value;}
	}

}
