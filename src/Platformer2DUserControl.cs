/*
 * Reads input every frame and passes tilt, crouch and jump to PlatformerCharacter2D.Move. It also
 * wraps the player horizontally between x -8.86 and 5.0 and quits on Home or Escape on Android and
 * iPhone. A touch on the pause button toggles the pause state. Tilt is ignored until the Szamol
 * counter reaches 2, about 1.3 s after Start. Setting stop disables this component.
 */
using UnityEngine;

[RequireComponent(typeof (PlatformerCharacter2D))]
public class Platformer2DUserControl : MonoBehaviour
{
	private PlatformerCharacter2D character;
	private bool jump;
	
	public GUITexture pausejoy;

	public string hibakod = string.Empty;

	public bool stop;
	public int ido;

	void Awake()
	{
		ido = 0;

		character = GetComponent<PlatformerCharacter2D>();

		// The pause button is a square whose side is one 7.7th of the screen width.
		pausejoy.guiTexture.pixelInset = new Rect(Screen.width/4.2f,-Screen.height/24,Screen.width/7.7f,Screen.width/7.7f);
	}

	void Start()
	{
		InvokeRepeating("Szamol",1.0f,0.3f);
	}

    void Update()
    {
		if(Application.platform == RuntimePlatform.Android || 
		   Application.platform == RuntimePlatform.IPhonePlayer )
		{
			if(Input.GetKey(KeyCode.Home) || Input.GetKey(KeyCode.Escape)) 
			{
				Application.Quit();
			}
		}

		// Leaving past either edge moves the player to the opposite edge and keeps y and z.
		if(gameObject.transform.position.x < -8.86f)
		{
			gameObject.transform.position = new Vector3(5.0f,transform.position.y,transform.position.z);
		}
		
		if(gameObject.transform.position.x > 5.0f)
		{
			gameObject.transform.position = new Vector3(-8.86f,transform.position.y,transform.position.z);
		}

		// The pause button is hidden while a pauseScript component is attached.
		if(gameObject.GetComponent<pauseScript>() != null)
		{
			pausejoy.guiTexture.enabled = false;
		}
		else
		{
			pausejoy.guiTexture.enabled = true;
		}

        // Read the jump input in Update so button presses aren't missed.
        if (Input.GetButtonDown("Jump")) 
		{
            jump = true;
        }
	

        // Read the inputs.
		bool crouch = Input.GetKey(KeyCode.LeftControl);
		float h = 0;
        
		if(stop)
		{
			h=0;
			// Once disabled, Update no longer runs, so this is the last frame in which Move is
			// called.
			gameObject.GetComponent<Platformer2DUserControl>().enabled = false;
		}

		if(!stop && ido >= 2)
        	h = Input.acceleration.x;
        
		for (var i = 0; i < Input.touchCount; ++i) 
		{
			if(pausejoy.guiTexture.HitTest(Input.GetTouch(i).position))
			{
				// A touch only counts in its Began phase, so holding a finger down does not toggle
				// the pause repeatedly.
				if (Input.GetTouch(i).phase == TouchPhase.Began && pausejoy.guiTexture.enabled == true)
				{
					// When running, a tap freezes time, pauses audio and adds pauseScript; when
					// not running, a tap only restores timeScale to 1 and leaves the audio pause
					// state as it is.
					if(Time.timeScale == 1)
					{
						if(transform.gameObject.GetComponent<pauseScript>() == null)
						{
							Time.timeScale = 0;
							AudioListener.pause = true;
							transform.gameObject.AddComponent<pauseScript>();
						}
					}
					else
					{
						Time.timeScale = 1;
					}
				}
			}
		}

		// Pass all parameters to the character control script.
		character.Move(h, crouch, jump);
        // Cleared after each Move call, so one button press requests exactly one jump.
        jump = false;
    }

	void Szamol()
	{
		if(ido<2)
		{
			ido++;
		}
	}
}
