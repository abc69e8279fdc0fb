/*
 * Finds AdmobVNTIS at Start and, on each click, sets its margins to 0.3 and 0.3.
 */
using UnityEngine;

public class clickToShowMargin : MonoBehaviour {

	AdmobVNTIS admob;
	
	// Use this for initialization
	void Start () {
		admob = (AdmobVNTIS)GameObject.Find("AdmobVNTISObject").GetComponent("AdmobVNTIS");
	}

	
	void OnMouseDown()
       {
		admob.setMargins(0.3f, 0.3f);
	}
}
