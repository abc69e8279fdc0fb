/*
 * Builds a touch-driven start menu sized from the screen, shows the saved highscore, and starts
 * the first level or quits when a button is touched. Awake places the backgrounds and buttons
 * once, Update hands touch polling to Erintes every frame, and OnGUI redraws the highscore label
 * on each GUI pass.
 */
using UnityEngine;

public class menuScript : MonoBehaviour {

	//Main BG's
	public	GUITexture Hatter;
	public	GUITexture Cim;
	
	//Buttons
	public GUITexture NewgameButton;
	public GUITexture NewgameButtonHide;
	
	public GUITexture ExitButton;
	public GUITexture ExitButtonHide;
	
	public AudioClip Click;
	
	//Button parameters
	int ButtonWidth;
	int ButtonHeight;
	int ButtonPositionX;
	int ButtonPositionY;
	
	//============================== Init =========================================


	//Set positions of elements
	void Awake() {
		
	 ButtonWidth = (Screen.width / 2);
	 ButtonHeight = (Screen.height / 12);
	 ButtonPositionX  = -Screen.width / 4;
	 ButtonPositionY = -Screen.height / 20;
	
	 Hatter.guiTexture.pixelInset = new Rect(-Screen.width / 2, -Screen.height / 2, Screen.width, Screen.height);
	 Cim.guiTexture.pixelInset = new Rect(-Screen.width / 2, -Screen.height / 4, Screen.width, Screen.height / 1.6f);
	
	 NewgameButton.guiTexture.pixelInset = new Rect(ButtonPositionX, ButtonPositionY, ButtonWidth, ButtonHeight);
	 NewgameButtonHide.guiTexture.pixelInset = new Rect(ButtonPositionX, ButtonPositionY, ButtonWidth, ButtonHeight);
	
	 // The exit button sits one button height plus a fifth of one lower; at a screen height of
	 // 1200 that is 100 plus 20, so its inset y is -60 - 120 = -180.
	 ExitButton.guiTexture.pixelInset = new Rect(ButtonPositionX, ButtonPositionY - ButtonHeight  - ButtonHeight / 5, ButtonWidth, ButtonHeight);
	 ExitButtonHide.guiTexture.pixelInset = new Rect(ButtonPositionX, ButtonPositionY - ButtonHeight  - ButtonHeight / 5, ButtonWidth, ButtonHeight);
	
	}
	
	void Update () {
		Erintes();
	}
	
	//============================== OnGUI =========================================
	
	void OnGUI() 
	{
		
	GUI.skin.label.fontSize = Screen.height / 22;
	GUI.skin.label.fontStyle = FontStyle.Normal;
	GUI.color = Color.white;
	
	
	GUI.Label(new Rect(Screen.width / 4f, Screen.height / 1.3f, 1000, 1000), "Your Highscore");
	// PlayerPrefs.GetInt yields 0 when no highscore is stored, so a first run shows 0 pts.
	GUI.Label(new Rect(Screen.width / 2.5f, Screen.height / 1.2f, 1000, 1000), PlayerPrefs.GetInt("highscore") + " pts");
	
	}
	
	
	//============================== Functions =========================================
	
	void Erintes(){
		
		if(Input.touches.Length > 0)
        {

            // Only the Began phase triggers an action, so a held finger fires a button once rather
            // than on every frame it stays down.
            for(int i = 0; i < Input.touchCount; i++)
            {
                if (NewgameButton.guiTexture.HitTest(Input.GetTouch(i).position))
                {
	                Touch touch = Input.GetTouch(i);
		            if (touch.phase == TouchPhase.Began)
		            {
	                AudioSource.PlayClipAtPoint(Click,new Vector3(0,0,0));
	                Destroy(NewgameButton.guiTexture);
	                Application.LoadLevel("level1");
		            }
	            }
        	
                if (ExitButton.guiTexture.HitTest(Input.GetTouch(i).position))
                {	
                   if (Input.GetTouch(i).phase == TouchPhase.Began)
                   {
	                Application.Quit();
	                AudioSource.PlayClipAtPoint(Click,new Vector3(0,0,0));
	                Destroy(ExitButton.guiTexture);
	                }
	            }
	        }
	    }
	}
}
