/*
 * Finds AdmobVNTIS at Start. A click shows the banner and writes 30% of the screen width and
 * height into this object's GUIText.
 */
using UnityEngine;

public class clickToShowBanner : MonoBehaviour {

	AdmobVNTIS admob;
	// Use this for initialization
	void Start () {
		admob = (AdmobVNTIS)GameObject.Find("AdmobVNTISObject").GetComponent("AdmobVNTIS");
	}

	
	void OnMouseDown()
       {
		admob.showBanner();
        
        guiText.text = (0.3*Screen.width).ToString() + " " + (0.3*Screen.height).ToString();
	}
}
