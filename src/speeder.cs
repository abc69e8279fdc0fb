/*
 * Each frame tests whether this object's height is below -9.5.
 */
using UnityEngine;

public class speeder : MonoBehaviour {

	
	
	void Start () {
	
	
	}
	
	

	void Update () {
		 if (this.gameObject.transform.position.y < -9.5f)
    	{
		}
	}
}
