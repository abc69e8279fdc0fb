/*
 * Resets the score to 0 when loaded and keeps spawning content while the scene runs. Every 0.75 s
 * it spawns one platform prefab and one brick prefab, both chosen by the same score band. Every 4
 * s it spawns one of each cloud prefab. Each frame it raises the stored highscore whenever the
 * score passes it, and each GUI pass draws the score. The score is shared only through the
 * PlayerPrefs key "score".
 */
using UnityEngine;

public class Generate : MonoBehaviour {
	public GameObject platform0;
	public GameObject platform1;
	public GameObject platform2;
	public GameObject platform3;
	public GameObject platform4;
	public GameObject brick0;
	public GameObject brick1;
	public GameObject brick2;
	public GameObject brick3;
	public GameObject brick4;
	public GameObject felho1;
	public GameObject felho2;

	public GUITexture scoretext;
	
	void Awake()
	{
		PlayerPrefs.SetInt("score",0);

		// The inset is offset from the texture's own position: it spans the full screen width, is
		// one fourteenth of the screen height tall, and its bottom edge sits that same height
		// below half the screen height.
		scoretext.guiTexture.pixelInset = new Rect(-Screen.width/2,Screen.height/2-Screen.height/14,Screen.width,Screen.height/14);
	}

	void Start () 
	{
		// Platforms and bricks share the same delay and period, so each platform spawn is paired
		// with a brick spawn of the same score band.
		InvokeRepeating("CreatePlatforms", 0.75f, 0.75f);
		InvokeRepeating("CreateBricks",0.75f,0.75f);
		InvokeRepeating("CreateFelho1",4.0f,4.0f);
		InvokeRepeating("CreateFelho2",4.0f,4.0f);
	}
	
	void Update () 
	{
		// The highscore is only ever raised here and never lowered.
		if(PlayerPrefs.GetInt("score")>PlayerPrefs.GetInt("highscore"))
		{
			PlayerPrefs.SetInt("highscore",PlayerPrefs.GetInt("score"));
		}
	}
	
	void OnGUI()
	{
		GUI.skin.label.fontSize = Screen.height/18;
		GUI.skin.label.fontStyle = FontStyle.Bold;
		GUI.color = Color.red;
		// The score label starts two thirds of the way across the screen, and the font size scales
		// with screen height.
		GUI.Label(new Rect(Screen.width/1.5f,Screen.height/200,1000,1000),PlayerPrefs.GetInt("score").ToString());
	}

	void CreatePlatforms () 
	{
		// The bands do not overlap, so each call spawns exactly one prefab: below 50 gives 0,
		// 50–99 or 250 and above gives 1, 100–149 gives 2, 150–199 gives 3, and 200–249 gives 4.
		// For example, a score of 260 spawns platform1 again.
		if(PlayerPrefs.GetInt("score") < 50)
		{
			Instantiate(platform0);
		}
		if((PlayerPrefs.GetInt("score") > 49 && PlayerPrefs.GetInt("score") < 100) || PlayerPrefs.GetInt("score") > 249)
		{
			Instantiate(platform1);
		}
		if(PlayerPrefs.GetInt("score") > 99 && PlayerPrefs.GetInt("score") < 150)
		{
			Instantiate(platform2);
			
		}
		if(PlayerPrefs.GetInt("score") > 149 && PlayerPrefs.GetInt("score") < 200)
		{
			Instantiate(platform3);
		}
		if(PlayerPrefs.GetInt("score") > 199 && PlayerPrefs.GetInt("score") < 250)
		{
			Instantiate(platform4);
		}
	}

	void CreateBricks()
	{
		// Uses the same score bands as CreatePlatforms.
		if(PlayerPrefs.GetInt("score") < 50)
		{
			Instantiate(brick0);
		}
		if((PlayerPrefs.GetInt("score") > 49 && PlayerPrefs.GetInt("score") < 100) || PlayerPrefs.GetInt("score") > 249)
		{
			Instantiate(brick1);
		}
		if(PlayerPrefs.GetInt("score") > 99 && PlayerPrefs.GetInt("score") < 150)
		{
			Instantiate(brick2);
		}
		if(PlayerPrefs.GetInt("score") > 149 && PlayerPrefs.GetInt("score") < 200)
		{
			Instantiate(brick3);
		}
		if(PlayerPrefs.GetInt("score") > 199 && PlayerPrefs.GetInt("score") < 250)
		{
			Instantiate(brick4);
		}
	}

	void CreateFelho1()
	{
		Instantiate(felho1);
	}

	void CreateFelho2()
	{
		Instantiate(felho2);
	}
}
