/*
 * On click, applies two layout rules, align to the parent's left and centre vertically, to the
 * AdmobVNTIS found at Start.
 */
using UnityEngine;

public class clickToShowRules : MonoBehaviour {

	AdmobVNTIS admob;
	
	// Use this for initialization
	void Start () {
		admob = (AdmobVNTIS)GameObject.Find("AdmobVNTISObject").GetComponent("AdmobVNTIS");
	}

	
	void OnMouseDown()
       {
		AdmobVNTIS.Rules[] rules = new AdmobVNTIS.Rules[2];
		rules[0] = AdmobVNTIS.Rules.ALIGN_PARENT_LEFT;
		rules[1] = AdmobVNTIS.Rules.CENTER_VERTICAL;
		// The count of 2 matches the number of filled array entries.
		admob.setRules(rules, 2);
	}
}
