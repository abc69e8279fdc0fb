/*
 * Each frame it casts its left and right probe lines against the Pipe layer and destroys this
 * object unless both lines hit. A brick therefore survives only while Pipe colliders cross both
 * lines.
 */
using UnityEngine;

public class brickDestroy : MonoBehaviour {

	public Transform leftStart;
	public Transform leftEnd;
	public Transform rightStart;
	public Transform rightEnd;

	public bool leftspot;
	public bool rightspot;

	// Use this for initialization
	void Start () 
	{	
	}
	
	// Update is called once per frame
	void Update () 
	{
		Debug.DrawLine (leftStart.position,leftEnd.position, Color.green);
		Debug.DrawLine (rightStart.position,rightEnd.position, Color.red);

		// Shifting 1 by the layer index builds a mask that contains only that layer.
		leftspot = Physics2D.Linecast (leftStart.position, leftEnd.position, 1 << LayerMask.NameToLayer ("Pipe"));
		rightspot = Physics2D.Linecast (rightStart.position, rightEnd.position, 1 << LayerMask.NameToLayer ("Pipe"));

		if (!leftspot || !rightspot) {
			Destroy (gameObject);
		}
	}
}
