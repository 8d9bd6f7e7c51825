/*
 * Decides which road pieces come next, recording each as a NewRoadInfo with a pool tag. Every
 * piece goes through Settings, which adds 10 to m_step, so distance sets the level: 1 below 250,
 * then 2, 3 and 4 up to 1000. From 1000 on, the level changes only after another 250 of step,
 * moving at random along fixed routes. generateNextRoad first adds a transition piece when the
 * level just moved along a listed route, otherwise a turn of the current level, then getRoad adds
 * three straight or trap pieces.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoadManager : MonoBehaviour {
	
	public static RoadManager self;

	/// <summary>
	/// m_step is tested once per generateNextRoad call, and each call adds four pieces (40 step),
	/// so calls at 0, 40, ..., 240 give level 1 and the call at 280 gives level 2.
	/// </summary>
	const int level1 = 250;
	const int level2 = 500;
	const int level3 = 750;
	const int level4 = 1000;

	public string[] turn1;
	public string[] normal1;
	public string[] trap1;

	public string[] turn2;
	public string[] normal2;
	public string[] trap2;

	public string[] turn3;
	public string[] normal3;
	public string[] trap3;

	public string[] turn4;
	public string[] normal4;
	public string[] trap4;

	public string level1to2;
	public string level2to3;
	public string level3to4;
	public string level4to1;
	public string level4to2;
	public string level2to1;
	public string level1to3;

	/// <summary>
	/// Step distance between random level changes once m_step reaches level4.
	/// </summary>
	const int ran_length = 250;
	
	/// <summary>
	/// m_curStep holds m_step as of the last random level change.
	/// </summary>
	public float m_step;
	public float m_curStep;

	public int m_curLevel;
	public int m_preLevel;


	int coinCount;
	int skilCount;
	
	Vector3 m_position;
	Quaternion m_rotation;
	
	void Awake(){
		self = this;
		
		reset();
	}
	
	public void reset(){
		m_step = 0;
		m_curStep = 0;
		m_curLevel = 1;
		coinCount = 0;
		skilCount = 0;
	}

	public void generateNextRoad(List<NewRoadInfo> _infos){
		// Kept so the switch below can tell whether the level just changed.
		m_preLevel = m_curLevel;
		
		if(m_step < level1){
			m_curLevel = 1;
		}else if(m_step < level2){
			m_curLevel = 2;
		}else if(m_step < level3){
			m_curLevel = 3;
		}else if(m_step < level4){
			m_curLevel = 4;
		}else if(m_step - m_curStep >= ran_length){
			m_curStep = m_step;
			// Level 1 moves to 2 or 3, 2 to 1 or 3, 3 always to 4, and 4 to 1 or 2, each random
			// pair split evenly.
			switch(m_curLevel){
				case 1:	//1
					if(Random.Range(0, 100) < 50){
						m_curLevel = 2;
					}else{
						m_curLevel = 3;
					}
					break;
				case 2:	//2
					if(Random.Range(0, 100) < 50){
						m_curLevel = 1;
					}else{
						m_curLevel = 3;
					}
					break;	
				case 3:	//3
					m_curLevel = 4;
					break;
				case 4:	//4
					if(Random.Range(0, 100) < 50){
						m_curLevel = 1;
					}else{
						m_curLevel = 2;
					}
					break;
			}
		}	
			
		// A transition piece is used only for the listed pairs, for example 3 to 4 uses level3to4;
		// any other previous level, including the same one, gets a plain turn of the new level.
		switch(m_curLevel){
			case 1:	//1				
			switch(m_preLevel){
				case 2:
					_infos.Add(get2to1());
					break;
				case 4:
					_infos.Add(get4to1());
					break;
				default:
					_infos.Add(getTurn1());
					break;
			}
				break;
			case 2:	//2
			switch(m_preLevel){
				case 1:
					_infos.Add(get1to2());
					break;
				case 4:
					_infos.Add(get4to2());
					break;
				default:
					_infos.Add(getTurn2());
					break;
			}
				break;	
			case 3:	//3
			switch(m_preLevel){
				case 2:
					_infos.Add(get2to3());
					break;
				case 1:
					_infos.Add(get1to3());
					break;
				default:
					_infos.Add(getTurn3());
					break;
			}
				break;
			case 4:	//4
					switch(m_preLevel){
						case 3:
							_infos.Add(get3to4());
							break;
						default:
							_infos.Add(getTurn4());
							break;
					}
				break;
		}

		getRoad(_infos);

	}

	/// <summary>
	/// Adds exactly three pieces of the current level. Below level4 step: 30% all straight,
	/// otherwise straight, trap, straight. From level4 on: 30% trap, trap, straight, otherwise
	/// trap, straight, trap.
	/// </summary>
	public void getRoad(List<NewRoadInfo> _infos){
			switch(m_curLevel){
				case 1:	//1
					if(m_step < level4){
						if(Random.Range(0, 100) < 30){
							for(int i=0;i<3;i++){
								_infos.Add(getNormal1());
							}
						}else{
							_infos.Add(getNormal1());
							_infos.Add(getTrap1());
							_infos.Add(getNormal1());
						}
					}else{//阻碍多
						if(Random.Range(0, 100) < 30){
							_infos.Add(getTrap1());
							_infos.Add(getTrap1());
							_infos.Add(getNormal1());
						}else{
							_infos.Add(getTrap1());
							_infos.Add(getNormal1());
							_infos.Add(getTrap1());
						}
					}
					break;
				case 2:	//2
					if(m_step < level4){
						if(Random.Range(0, 100) < 30){
							for(int i=0;i<3;i++){
								_infos.Add(getNormal2());
							}
						}else{
							_infos.Add(getNormal2());
							_infos.Add(getTrap2());
							_infos.Add(getNormal2());
						}
					}else{
						if(Random.Range(0, 100) < 30){
							_infos.Add(getTrap2());
							_infos.Add(getTrap2());
							_infos.Add(getNormal2());
						}else{
							_infos.Add(getTrap2());
							_infos.Add(getNormal2());
							_infos.Add(getTrap2());
						}
					}
					break;	
				case 3:	//3
					if(m_step < level4){
						if(Random.Range(0, 100) < 30){
							for(int i=0;i<3;i++){
								_infos.Add(getNormal3());
							}
						}else{
							_infos.Add(getNormal3());
							_infos.Add(getTrap3());
							_infos.Add(getNormal3());
						}
					}else{
						if(Random.Range(0, 100) < 30){
							_infos.Add(getTrap3());
							_infos.Add(getTrap3());
							_infos.Add(getNormal3());
						}else{
							_infos.Add(getTrap3());
							_infos.Add(getNormal3());
							_infos.Add(getTrap3());
						}
					}
					break;
				case 4:	//4
					if(m_step < level4){
						if(Random.Range(0, 100) < 30){
								for(int i=0;i<3;i++){
									_infos.Add(getNormal4());
								}
							}else{
								_infos.Add(getNormal4());
								_infos.Add(getTrap4());
								_infos.Add(getNormal4());
							}
					}else{
						if(Random.Range(0, 100) < 30){
							_infos.Add(getTrap4());
							_infos.Add(getTrap4());
							_infos.Add(getNormal4());
						}else{
							_infos.Add(getTrap4());
							_infos.Add(getNormal4());
							_infos.Add(getTrap4());
						}
					}
					break;
			}
	}
	
	/// <summary>
	/// Integer Random.Range never returns the length, so any index is valid for a non-empty array;
	/// an empty array throws.
	/// </summary>
	private NewRoadInfo getTurn1(){
		int _in = Random.Range(0, turn1.Length);
		
		NewRoadInfo nri = new NewRoadInfo();
		nri.Tag = turn1[_in];
		
		Settings(nri);
		
		return nri;
	}
	
	private NewRoadInfo getNormal1(){
		int _in = Random.Range(0, normal1.Length);
		
		NewRoadInfo nri = new NewRoadInfo();
		nri.Tag = normal1[_in];
		
		Settings(nri);
		
		return nri;
	}
	
	private NewRoadInfo getTrap1(){
		int _in = Random.Range(0, trap1.Length);
		
		NewRoadInfo nri = new NewRoadInfo();
		nri.Tag = trap1[_in];
		
		Settings(nri);
		
		return nri;
	}
	
	
	/// <summary>
	/// Levels 2 to 4 repeat this pattern with their own turn, normal and trap arrays.
	/// </summary>
	private NewRoadInfo getTurn2(){
		int _in = Random.Range(0, turn2.Length);
		
		NewRoadInfo nri = new NewRoadInfo();
		nri.Tag = turn2[_in];
		
		Settings(nri);
		
		return nri;
	}
	
	private NewRoadInfo getNormal2(){
		int _in = Random.Range(0, normal2.Length);
		
		NewRoadInfo nri = new NewRoadInfo();
		nri.Tag = normal2[_in];
		
		Settings(nri);
		
		return nri;
	}
	
	private NewRoadInfo getTrap2(){
		int _in = Random.Range(0, trap2.Length);
		
		NewRoadInfo nri = new NewRoadInfo();
		nri.Tag = trap2[_in];
		
		Settings(nri);
		
		return nri;
	}
	
	
	private NewRoadInfo getTurn3(){
		int _in = Random.Range(0, turn3.Length);
		
		NewRoadInfo nri = new NewRoadInfo();
		nri.Tag = turn3[_in];

		Settings(nri);
		
		return nri;
	}
	
	private NewRoadInfo getNormal3(){
		int _in = Random.Range(0, normal3.Length);
		
		NewRoadInfo nri = new NewRoadInfo();
		nri.Tag = normal3[_in];
		
		Settings(nri);
		
		return nri;
	}
	
	private NewRoadInfo getTrap3(){
		int _in = Random.Range(0, trap3.Length);
		
		NewRoadInfo nri = new NewRoadInfo();
		nri.Tag = trap3[_in];
		
		Settings(nri);
		
		return nri;
	}
	
	
	private NewRoadInfo getTurn4(){
		int _in = Random.Range(0, turn4.Length);
		
		NewRoadInfo nri = new NewRoadInfo();
		nri.Tag = turn4[_in];
		
		Settings(nri);
		
		return nri;
	}
	
	private NewRoadInfo getNormal4(){
		int _in = Random.Range(0, normal4.Length);
		
		NewRoadInfo nri = new NewRoadInfo();
		nri.Tag = normal4[_in];
		
		Settings(nri);
		
		return nri;
	}
	
	private NewRoadInfo getTrap4(){
		int _in = Random.Range(0, trap4.Length);
		
		NewRoadInfo nri = new NewRoadInfo();
		nri.Tag = trap4[_in];
		
		Settings(nri);
		
		return nri;
	}
	
	
	/// <summary>
	/// Each transition has one fixed tag, so no random choice is made.
	/// </summary>
	private NewRoadInfo get1to2(){
		NewRoadInfo nri = new NewRoadInfo();
		nri.Tag = level1to2;
		
		Settings(nri);
		
		return nri;
	}

	private NewRoadInfo get2to3(){
		NewRoadInfo nri = new NewRoadInfo();
		nri.Tag = level2to3;
		
		Settings(nri);
		
		return nri;
	}
	
	private NewRoadInfo get2to1(){
		NewRoadInfo nri = new NewRoadInfo();
		nri.Tag = level2to1;
		
		Settings(nri);
		
		return nri;
	}
	
	private NewRoadInfo get1to3(){
		NewRoadInfo nri = new NewRoadInfo();
		nri.Tag = level1to3;
		
		Settings(nri);
		
		return nri;
	}
	
	private NewRoadInfo get3to4(){
		NewRoadInfo nri = new NewRoadInfo();
		nri.Tag = level3to4;
		
		Settings(nri);
		
		return nri;
	}
	
	private NewRoadInfo get4to1(){
		NewRoadInfo nri = new NewRoadInfo();
		nri.Tag = level4to1;
		
		Settings(nri);
		
		return nri;
	}
	
	private NewRoadInfo get4to2(){
		NewRoadInfo nri = new NewRoadInfo();
		nri.Tag = level4to2;
		
		Settings(nri);
		
		return nri;
	}
	
	/// <summary>
	/// Runs for every piece, and only ever sets the flags to true. coinCount is checked before it
	/// grows: pieces with counts 0, 1, 2, 3 give remainders 0, 1, 2, 3, so only the third and
	/// fourth of every four show coins.
	/// </summary>
	private void Settings(NewRoadInfo nri){
		
		//showing coins
		if(coinCount % 4 > 1){
			nri.ShowCoin = true;
		}
		// skilCount is checked before it gains 10, so after reset the twelfth piece sees 110 and
		// gets a skill; the count then restarts, giving one every eleventh piece after that.
		if(skilCount > 100){
			nri.ShowSkill = true;
			skilCount = 0;
		}
		
		m_step += 10;
		skilCount += 10;
		coinCount ++;
	}
	
}
