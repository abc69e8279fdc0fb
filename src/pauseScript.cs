/*
 * Shows a centred pause box with Continue and Menu buttons, carrying lives and level name through
 * PlayerPrefs. Both buttons reset time scale to 1 and unpause audio, then remove this component so
 * the box stops drawing; Menu also writes the stored values back before loading the menu scene.
 */
using UnityEngine;

public class pauseScript : MonoBehaviour {

    public int lives;
    public string levelnumber;

    // Use this for initialization
    void Start()
    {
        lives = PlayerPrefs.GetInt("Eletszam");
        levelnumber = PlayerPrefs.GetString("Palya");
    }


	void OnGUI()
	{
		// The box is five sixths of the screen wide and a fifth high; at 1000 by 500 that is 833
		// by 100, placed at 83, 200.
		float width  = Screen.width / 1.2f;
		float height = Screen.height / 5;
		float buttonWidth = width / 1.9f;
		float buttonHeight = height / 1.9f;
		
	    // szureles --
		GUI.backgroundColor = Color.white;
		GUI.color = Color.white;
		GUI.skin.box.fontSize = Screen.height / 25;
		
		GUI.Box(new Rect((Screen.width/2) - width/2, (Screen.height/2) - height/2, width, height), "Pause");
		
			GUI.color = Color.red;
			GUI.skin.label.fontSize = Screen.height / 10;
			
			GUI.color = Color.white;
			GUI.skin.button.fontSize = Screen.height / 25;
		
			if (GUI.Button(new Rect(Screen.width/2 - width*3/7 , Screen.height *0.58f - buttonHeight*5/6, buttonWidth*3/4, buttonHeight*2/3), "Continue"))
			{
				Time.timeScale=1.0f;
				AudioListener.pause = false;
				Destroy(gameObject.GetComponent("pauseScript"));
			}

			if (GUI.Button(new Rect(Screen.width - Screen.width/10 - width*3/7 , Screen.height*0.58f - buttonHeight*5/6, buttonWidth*3/4, buttonHeight*2/3), "Menu"))
			{
			
			PlayerPrefs.SetInt("Eletszam", lives);
			PlayerPrefs.SetString("Palya", levelnumber);
			
				Time.timeScale=1.0f;
				AudioListener.pause = false;
				Destroy(gameObject.GetComponent("pauseScript"));
				Application.LoadLevel("menu");
			}
			
	
	
	
	}

}
