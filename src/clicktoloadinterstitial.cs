/*
 * Finds the AdmobVNTIS_Interstitial component on AdmobVNTISInterstitialObject at Start and shows
 * the interstitial immediately on each click.
 */
using UnityEngine;

public class clicktoloadinterstitial : MonoBehaviour {

	AdmobVNTIS_Interstitial instance;
	
	// Use this for initialization
	void Start () {
		instance = (AdmobVNTIS_Interstitial)GameObject.Find("AdmobVNTISInterstitialObject").GetComponent("AdmobVNTIS_Interstitial");
	}

	
	void OnMouseDown()
       {
		instance.showInterstitialImmediately();
	}
}
