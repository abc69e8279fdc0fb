/*
 * Destroys its game object about 1.3 seconds after Start, when the repeating counter reaches 2.
 */
using UnityEngine;

public class CountdownDestroy : MonoBehaviour {

	public int ido;

	void Awake()
	{
		ido = 0;
	}

	void Start()
	{
		InvokeRepeating("Szamol",1.0f,0.3f);
	}

	void Update()
	{
		if(ido == 2)
		{
			Destroy(gameObject);
		}
	}

	void Szamol()
	{
		if(ido<2)
		{
			ido++;
		}
	}
}
