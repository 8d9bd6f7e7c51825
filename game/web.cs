/*
 * Reads a stored preference string at Start; getfree shows Tapjoy offers only when it equals "0",
 * and getstring returns it.
 */
using UnityEngine;

public class web : MonoBehaviour {
	string adUrl;
	public buttoncontrol mybuttoncontrol;
	string[] stringArray;
	string stringArray0,stringArray1;
	bool ifad;
	public GameObject tapjoybutton;
	// Use this for initialization
	void Start () {
		stringArray0 = PlayerPrefs.GetString("xuleurl");
	}
	
	public void getfree(){
		if (stringArray0 == "0") {
			TapjoyAndroid.showOffers();
				}
	}
	public string getstring(){
				return stringArray0;
	}
	}
