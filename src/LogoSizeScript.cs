using UnityEngine;

public class LogoSizeScript : MonoBehaviour {
	
	public GUITexture Logo;
	
	private int ido = 3;
	
	// Use this for initialization
	void Awake()
	{
		Logo.guiTexture.pixelInset = new Rect(-Screen.width/2,-Screen.height/2,
		                                       Screen.width,Screen.height);
	}

	void Start () {
		
		// ido drops from 3 by one each second, so the menu loads about 3 seconds in.
		InvokeRepeating("Szamol",1.0f,1.0f);
	}
	
	// Update is called once per frame
	void Update () {
	    if(ido<1)
		{
			Application.LoadLevel("menu");
		}
	}
	
	void Szamol()
	{
		ido--;
	}
	
}
