// Stand-in for the Tapjoy offer-wall SDK, an ad service that is not rebuilt here: it only logs that
// the offer wall was asked to open.
using UnityEngine;

public class TapjoyAndroid {
	public static void showOffers(){
		Debug.Log("Tapjoy: offer wall asked to open");
	}
}
