/*
 * Starts each cloud at a random position and drives it left and upward at a constant speed. Copies
 * named felho1(Clone) move left at 1.2 and all others at 1.3. A cloud is destroyed once it passes
 * x -11 or y 9.
 */
using UnityEngine;

public class felho0mozgas : MonoBehaviour {

	static Vector2 velocity = new Vector2(-1.2f, 2.0f);
	static Vector2 velocity2 = new Vector2(-1.3f, 2.0f);
	public float szam1;
	// Use this for initialization
	void Awake()
	{
		szam1 = Random.Range(-1.0f,-5.0f);
	}

	void Start () 
	{
		// The cloud starts at a random x from 5 to 8 and a random y from -15 to 5, with z fixed at
		// 1.
		transform.position = new Vector3(Random.Range(5.0f, 8.0f), Random.Range(-15.0f, 5.0f), 1);
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(name == "felho1(Clone)")
		{
			rigidbody2D.velocity = velocity;
		}
		else
		{
			rigidbody2D.velocity = velocity2;
		}

		if(gameObject.transform.position.x < -11.0f
		   || gameObject.transform.position.y > 9.0f)
		{
			Destroy(gameObject);
		}
	}
}
