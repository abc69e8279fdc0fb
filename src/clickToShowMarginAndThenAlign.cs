/*
 * On click, sets the margins to 0.1 and 0 on the AdmobVNTIS found at Start, then applies one
 * bottom-align rule.
 */
using UnityEngine;

public class clickToShowMarginAndThenAlign : MonoBehaviour {

	AdmobVNTIS admob;
	
	// Use this for initialization
	void Start () {
		admob = (AdmobVNTIS)GameObject.Find("AdmobVNTISObject").GetComponent("AdmobVNTIS");
	}

	
	void OnMouseDown()
       {
		admob.setMargins(0.1f, 0f);
		AdmobVNTIS.Rules[] rules = new AdmobVNTIS.Rules[1];
		rules[0] = AdmobVNTIS.Rules.ALIGN_PARENT_BOTTOM;
		// The count passed matches the array length of 1.
		admob.setRules(rules, 1);
	}
}
