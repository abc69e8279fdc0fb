/*
 * Finds the AdmobVNTIS component on AdmobVNTISObject at Start and hides the banner on click.
 */
using UnityEngine;

public class clickToHideBanner : MonoBehaviour {
	
	AdmobVNTIS admob;
	// Use this for initialization
	void Start () {
		admob = (AdmobVNTIS)GameObject.Find("AdmobVNTISObject").GetComponent("AdmobVNTIS");
	}

	
	void OnMouseDown()
       {
		admob.hideBanner();
	}
}
