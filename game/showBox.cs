/*
 * Places randomly chosen objects from static pools on allcontrol at this object's position, once
 * at Start. The layout is either a head piece with a piece on each side, or a lone left piece.
 * CalAll uses the meter to set how often the full layout appears and which extra sets CalHead may
 * switch to. CalHead can change styleNum, and CalLeft and CalRight then draw from the set it
 * names, so CalHead must run first whenever a head is used. Pool objects are moved rather than
 * instantiated.
 */
using UnityEngine;

public class showBox : MonoBehaviour {
	/// <summary>
	/// Pools copied from allcontrol in Start: set one has five heads and four stones, and sets two
	/// and three have five heads and three stones each.
	/// </summary>
	private GameObject headone1,headone2,headone3,headone4,headone5,oneStone1,oneStone2,oneStone3, oneStone4;
	private GameObject headtwo1,headtwo2,headtwo3,headtwo4,headtwo5,twoStone1,twoStone2,twoStone3;
	private GameObject headthree1,headthree2,headthree3,headthree4,headthree5,threeStone1,threeStone2,threeStone3;
	/// <summary>
	/// Pieces chosen by the latest CalHead, CalLeft and CalRight; the side-piece methods read
	/// nowHead for direction and position.
	/// </summary>
	private GameObject nowHead,nowleftHand,nowrightHand;
	private Transform tr;
	/// <summary>
	/// Current set, 0, 1 or 2; it starts at 0, only CalHead changes it, and the side-piece methods
	/// draw from whatever set it names.
	/// </summary>
	private int styleNum;
	/// <summary>
	/// Head offset from this object; it starts at zero and nothing here reassigns it, so the head
	/// lands exactly on this object.
	/// </summary>
	Vector3 plusVector3=new Vector3(0,0,0);
	/// <summary>
	/// Side-piece offset, likewise zero, so side pieces sit on the head, or on this object when no
	/// head is placed.
	/// </summary>
	Vector3 plusrightVector3=new Vector3(0,0,0);
	/// <summary>
	/// Set by CalAll from the meter band before CalHead runs, and read by CalHead to widen its
	/// draw; both start false.
	/// </summary>
	bool ifOpenSecondScene,ifOpenThirdScene;

	// Use this for initialization
	void Start () {
		tr = transform;
		// A pool field that is null on allcontrol makes the first placement that uses it throw.
		headone1 = allcontrol.headone1;
		headone2 = allcontrol.headone2;
		headone3 = allcontrol.headone3;
		headone4 = allcontrol.headone4;
		headone5 = allcontrol.headone5;
		oneStone1 = allcontrol.oneStone1;
		oneStone2 = allcontrol.oneStone2;
		oneStone3 = allcontrol.oneStone3;
		oneStone4 = allcontrol.oneStone4;
		headtwo1 = allcontrol.headtwo1;
		headtwo2 = allcontrol.headtwo2;
		headtwo3 = allcontrol.headtwo3;
		headtwo4 = allcontrol.headtwo4;
		headtwo5 = allcontrol.headtwo5;
		twoStone1 = allcontrol.twoStone1;
		twoStone2 = allcontrol.twoStone2;
		twoStone3 = allcontrol.twoStone3;
		headthree1 = allcontrol.headthree1;
		headthree2 = allcontrol.headthree2;
		headthree3 = allcontrol.headthree3;
		headthree4 = allcontrol.headthree4;
		headthree5 = allcontrol.headthree5;
		threeStone1 = allcontrol.threeStone1;
		threeStone2 = allcontrol.threeStone2;
		threeStone3 = allcontrol.threeStone3;
		// Placement happens once per instance; Update is empty, so nothing is re-rolled later.
		CalAll();
	}

	void CalAll(){
		int num = Random.Range (0, 5);
		int meter = allcontrol.GetMeter ();
				// num is 0 to 4, and each band raises the threshold on it, so the full layout
				// grows likelier with the meter: 2 in 5 below 1000, 3 in 5 below 2000, 4 in 5
				// below 3000, then always.
				if (meter < 1000) {
						if (num <= 1) {
								CalHead ();
								CalLeft (1);
								CalRight ();
						} else {
								// Otherwise only a standalone left piece is placed, facing this
								// object's forward; no head is drawn and styleNum stays 0.
								CalLeft (0);
						}
				} else if (meter >= 1000 && meter < 2000) {
						if (num <= 2) {
								CalHead ();
								CalLeft (1);
								CalRight ();
						} else {
								CalLeft (0);
						}
				}else if (meter >= 2000 && meter < 3000) {
			ifOpenSecondScene=true;
						if (num <= 3) {
								CalHead ();
								CalLeft (1);
								CalRight ();
						} else {
								CalLeft (0);
						}
				}else if (meter >=3000 && meter < 4000) {
			// Here num is at most 4, so the full layout always appears; only the third flag is
			// set, and CalHead treats it alone as enabling ids 5 to 10.
			ifOpenThirdScene=true;
						if (num <= 4) {
								CalHead ();
								CalLeft (1);
								CalRight ();
						} else {
								CalLeft (0);
						}
				}else{
						// From 4000 on neither flag is set and styleNum is still 0, so CalHead
						// picks among the five set-one heads only.
						CalHead ();
						CalLeft (1);
						CalRight ();
				}

	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Draws idNum and either places a head from the current set or places a stone from another set
	/// and switches styleNum to it. Example: styleNum 0 with only the second flag gives num 8, and
	/// idNum 6 places a set-two stone and sets styleNum to 1.
	/// </summary>
	void CalHead(){
if (styleNum == 0) {	
						// With no flag only ids 0 to 4 occur, so set one keeps its style; the
						// second flag adds ids 5 to 7, and the third also adds 8 to 10.
						int num = 5;
			if(ifOpenSecondScene==true)
			{
				num = 8;
			}
			if(ifOpenThirdScene==true)
			{
				num = 11;
			}
						int idNum = Random.Range (0, num);
						if (idNum == 0) {
								// Ids 0 to 4 keep the current set and place one of its five heads,
								// aligned with this object's forward.
								nowHead = headone1;
				                nowHead.transform.forward = tr.forward;
                                nowHead.transform.position = tr.position + plusVector3;
                                
                            	} else if (idNum == 1) {
                                	 nowHead = headone2;
				                nowHead.transform.forward = tr.forward;
                                nowHead.transform.position = tr.position + plusVector3;
				                    } else if (idNum == 2) {
				                        nowHead = headone3;
				                nowHead.transform.forward = tr.forward;
                                nowHead.transform.position = tr.position + plusVector3;
				                    } else if (idNum == 3) {
				                        nowHead = headone4;
				                nowHead.transform.forward = tr.forward;
                                nowHead.transform.position = tr.position + plusVector3;
				                    } else if (idNum == 4) {
				                        nowHead = headone5;
				                nowHead.transform.forward = tr.forward;
                                nowHead.transform.position = tr.position + plusVector3;
				                    }else if (idNum == 5 || idNum == 6 || idNum==7) {
								// stoneNum is 0 to 2 and every value assigns nowHead, so the lines
								// after the chain never use a head from an earlier call.
								int stoneNum = Random.Range (0, 3);
								   	if(stoneNum==0){
									           nowHead=twoStone1;
				                              }else if(stoneNum==1){
				                                	nowHead=twoStone2;
				                                     }else if(stoneNum==2){
				                                          	 nowHead=twoStone3;
				                                           }
				                nowHead.transform.forward = tr.forward;
                                nowHead.transform.position = tr.position + plusVector3;
				                   			styleNum = 1;
				} else if (idNum == 8 || idNum == 9 || idNum == 10) {
							int stoneNum=Random.Range(0,3);
				                      	if(stoneNum==0){
				                                 	nowHead=threeStone1;
				                              	}else if(stoneNum==1){
				                                	nowHead=threeStone2;
				                                 	}else if(stoneNum==2){
				                                   		    nowHead=threeStone3;
				                               				 }
				                nowHead.transform.forward = tr.forward;
                                nowHead.transform.position = tr.position + plusVector3;
				                	styleNum = 2;

								}

				}else if (styleNum == 1) {
				// Sets two and three always allow ids 5 to 7, so they can return to set one even
				// with no flag; only the third flag adds ids 8 to 10.
				int num = 8;
				if(ifOpenThirdScene==true)
				{
					num = 11;
				}
				int idNum = Random.Range (0, num);
		if (idNum == 0) {
								nowHead = headtwo1;
				                nowHead.transform.forward = tr.forward;
                                nowHead.transform.position = tr.position + plusVector3;
				                    } else if (idNum == 1) {
				                        nowHead = headtwo2;
				                nowHead.transform.forward = tr.forward;
                                nowHead.transform.position = tr.position + plusVector3;
				                    } else if (idNum == 2) {
				                        nowHead = headtwo3;
				                nowHead.transform.forward = tr.forward;
                                nowHead.transform.position = tr.position + plusVector3;
				                    } else if (idNum == 3) {
				                        nowHead = headtwo4;
				                nowHead.transform.forward = tr.forward;
                                nowHead.transform.position = tr.position + plusVector3;
				                    } else if (idNum == 4) {
				                        nowHead = headtwo5;
				                nowHead.transform.forward = tr.forward;
                                nowHead.transform.position = tr.position + plusVector3;
				                    }else if (idNum == 5 || idNum == 6 || idNum==7) {
				// Only the first three set-one stones serve as a head; oneStone4 appears only as a
				// side piece.
				int stoneNum = Random.Range (0, 3);
				if(stoneNum==0){
					nowHead=oneStone1;
				}else if(stoneNum==1){
					nowHead=oneStone2;
				}else if(stoneNum==2){
					nowHead=oneStone3;
				}
				nowHead.transform.forward = tr.forward;
                nowHead.transform.position = tr.position + plusVector3;
				styleNum = 0;
				} else if (idNum == 8 || idNum == 9 || idNum == 10) {
				int stoneNum=Random.Range(0,3);
				if(stoneNum==0){
					nowHead=threeStone1;
				}else if(stoneNum==1){
					nowHead=threeStone2;
				}else if(stoneNum==2){
					nowHead=threeStone3;
				}
				nowHead.transform.forward = tr.forward;
                nowHead.transform.position = tr.position + plusVector3;
				styleNum =2;
				}

						}else if (styleNum == 2) {
						int num = 8;
						if(ifOpenThirdScene==true)
						{
							num = 11;
						}
							// Mirrors the set-two branch: ids 5 to 7 return to set one, and ids 8
							// to 10 move to set two.
							int idNum = Random.Range (0, num);
		if (idNum == 0) {
								nowHead = headthree1;
				                nowHead.transform.forward = tr.forward;
                                nowHead.transform.position = tr.position + plusVector3;
				                    } else if (idNum == 1) {
				                        nowHead = headthree2;
				                nowHead.transform.forward = tr.forward;
                                nowHead.transform.position = tr.position + plusVector3;
				                    } else if (idNum == 2) {
				                       nowHead = headthree3;
				                nowHead.transform.forward = tr.forward;
                                nowHead.transform.position = tr.position + plusVector3;
				                    } else if (idNum == 3) {
				                        nowHead = headthree4;
				                nowHead.transform.forward = tr.forward;
                                nowHead.transform.position = tr.position + plusVector3;
				                    } else if (idNum == 4) {
				                        nowHead = headthree5;
				                nowHead.transform.forward = tr.forward;
                                nowHead.transform.position = tr.position + plusVector3;
				                    }else if (idNum == 5 || idNum == 6 || idNum==7) {
				int stoneNum = Random.Range (0, 3);
				if(stoneNum==0){
					nowHead=oneStone1;
				}else if(stoneNum==1){
					nowHead=oneStone2;
				}else if(stoneNum==2){
					nowHead=oneStone3;
				}
				nowHead.transform.forward = tr.forward;
                nowHead.transform.position = tr.position + plusVector3;
				styleNum = 0;
				} else if (idNum == 8 || idNum == 9 || idNum == 10) {
				int stoneNum=Random.Range(0,3);
				if(stoneNum==0){
					nowHead=twoStone1;
				}else if(stoneNum==1){
					nowHead=twoStone2;
				}else if(stoneNum==2){
					nowHead=twoStone3;
				}
				nowHead.transform.forward = tr.forward;
                nowHead.transform.position = tr.position + plusVector3;
				styleNum = 1;

						}		

										  		}
	}
	/// <summary>
	/// choseNum 1 attaches the piece to nowHead, 0 places it alone at this object, and any other
	/// value picks a piece but moves nothing.
	/// </summary>
	void CalLeft(int choseNum){
		if (styleNum == 0) {
						// Five outcomes for four stones: 3 and 4 both give oneStone4, so it comes
						// up 2 in 5 times and each other stone 1 in 5.
						int stoneNum = Random.Range (0, 5);
						if (stoneNum == 0) {
								nowleftHand = oneStone1;
						}else if (stoneNum == 1) {
								nowleftHand = oneStone2;
				 		}else if (stoneNum == 2) {
							nowleftHand = oneStone3;
						}else if (stoneNum == 3) {
							nowleftHand = oneStone4;
						}else if (stoneNum == 4) {
							nowleftHand = oneStone4;
						}
						if (choseNum == 1) {
							// Uses nowHead from the last CalHead, so with 1 CalHead must run first;
							// with a null nowHead this throws.
							nowleftHand.transform.forward = -nowHead.transform.right;
							nowleftHand.transform.position = nowHead.transform.position + plusrightVector3;
						} else if (choseNum == 0) {
							nowleftHand.transform.forward = tr.forward;
							nowleftHand.transform.position = tr.position + plusrightVector3;
						}


				} else if (styleNum == 1) {
						int stoneNum = Random.Range (0, 3);
						if (stoneNum == 0) {
							nowleftHand = twoStone1;
						}else if (stoneNum == 1) {
							nowleftHand = twoStone2;
						}else if (stoneNum == 2) {
								nowleftHand = twoStone3;
						}
						if (choseNum == 1) {
							nowleftHand.transform.forward = -nowHead.transform.right;
							nowleftHand.transform.position = nowHead.transform.position + plusrightVector3;
						} else if (choseNum == 0) {
							nowleftHand.transform.forward = tr.forward;
							nowleftHand.transform.position = tr.position + plusrightVector3;
						}
										} else if (styleNum == 2) {
						int stoneNum = Random.Range (0, 3);
						if (stoneNum == 0) {
								nowleftHand = threeStone1;
						}else if (stoneNum == 1) {
								nowleftHand = threeStone2;
						}else if (stoneNum == 2) {
								nowleftHand = threeStone3;
						}
									if (choseNum == 1) {
										nowleftHand.transform.forward = -nowHead.transform.right;
										nowleftHand.transform.position = nowHead.transform.position + plusrightVector3;
									} else if (choseNum == 0) {
						nowleftHand.transform.forward = tr.forward;
									nowleftHand.transform.position = tr.position + plusrightVector3;
									}

				}
	}
	/// <summary>
	/// Mirror of the left side: faces along the head's right, so CalHead must have run first.
	/// </summary>
	void CalRight(){
		// No standalone case here: it always reads nowHead, and CalAll calls it only right after
		// CalHead and CalLeft(1).
		if (styleNum == 0) {
			int stoneNum=Random.Range(0,5);
						if(stoneNum==0){
			nowrightHand=oneStone1;
				}else if(stoneNum==1){
								nowrightHand=oneStone2;
				}else if(stoneNum==2){
					nowrightHand=oneStone3;
				}else if(stoneNum==3){
							nowrightHand=oneStone4;
					}else if(stoneNum==4){
					nowrightHand=oneStone4;
				}
						// Facing the head's right while the left piece faces its negative right
						// turns the two pieces in opposite directions from the same point.
						nowrightHand.transform.forward =nowHead.transform.right;
			nowrightHand.transform.position = nowHead.transform.position + plusrightVector3;

						} else if (styleNum == 1) {
			int stoneNum=Random.Range(0,3);
						if(stoneNum==0){
			nowrightHand=twoStone1;
				}else if(stoneNum==1){
					nowrightHand=twoStone2;
				}else if(stoneNum==2){
			nowrightHand=twoStone3;
				}
						nowrightHand.transform.forward =nowHead.transform.right;
			nowrightHand.transform.position = nowHead.transform.position + plusrightVector3;

							} else if (styleNum == 2) {
			int stoneNum=Random.Range(0,3);
						if(stoneNum==0){
			nowrightHand=threeStone1;
				}else if(stoneNum==1){
					nowrightHand=threeStone2;
				}else if(stoneNum==2){
			nowrightHand=threeStone3;
				}

								nowrightHand.transform.forward =nowHead.transform.right;
			nowrightHand.transform.position =nowHead.transform.position + plusrightVector3;

									}
	}
}
