using System;
using UnityEngine;

public class PlatformerCharacter2D : MonoBehaviour
{


	/// <summary>
	/// Public so other scripts can read it; Flip keeps it in step with the scale sign.
	/// </summary>
	public bool facingRight = true;
	[SerializeField] private float maxSpeed = 10f;
	[SerializeField] private bool airControl = false;
	[SerializeField] private LayerMask whatIsGround;
	[Range(0, 1)] [SerializeField] private float crouchSpeed = .36f;			// Amount of maxSpeed applied to crouching movement. 1 = 100%
    
	private Transform groundCheck;							// A position marking where to check if the player is grounded.
	private float groundedRadius = .2f;						// Radius of the overlap circle to determine if grounded
	private bool grounded = false;							// Whether or not the player is grounded.
	
	private Transform ceilingCheck;							// A position marking where to check for ceilings
	private float ceilingRadius = .01f;						// Radius of the overlap circle to determine if the player can stand up
	private Animator anim;									// Reference to the player's animator component.
	
	public bool soundplayed;

    private void Awake()
    {
		// Setting up references.
		groundCheck = transform.Find("GroundCheck");
		ceilingCheck = transform.Find("CeilingCheck");
		anim = GetComponent<Animator>();
		// Ties the frame rate to the display refresh.
		QualitySettings.vSyncCount = 1;

		// Clears any audio pause left over from a paused game whenever this scene loads.
		AudioListener.pause = false;
    }

	void Start()
	{

	}

    private void Update()
    {
		// The player is grounded if a circlecast to the groundcheck position hits anything designated as ground
		grounded = Physics2D.OverlapCircle(groundCheck.position, groundedRadius, whatIsGround);
		anim.SetBool("Ground", grounded);

		// Going above y 6.9 increments halal and reloads level1; the checks below still run in
		// this frame after the LoadLevel call.
		if(gameObject.transform.position.y > 6.9f)
		{
			PlayerPrefs.SetInt("halal",PlayerPrefs.GetInt("halal")+1);
			Application.LoadLevel("level1");

			// With the reset at 3, the interstitial shows on the 2nd, 5th, 8th crossing and so on.
			if(PlayerPrefs.GetInt("halal") == 2)
			{
				// Needs AdmobVNTISInterstitialObject to exist in the scene being left, or this
				// throws.
				AdmobVNTIS_Interstitial admob = (AdmobVNTIS_Interstitial)GameObject.Find("AdmobVNTISInterstitialObject").GetComponent("AdmobVNTIS_Interstitial");
				admob.showInterstitialImmediately();
			}

			if(PlayerPrefs.GetInt("halal") == 3)
			{
				PlayerPrefs.SetInt("halal",0);
			}
		}
	}

	/// <summary>
	/// Horizontal velocity is move times maxSpeed, e.g. a tilt of 0.5 gives 5 units per second.
	/// </summary>
	public void Move(float move, bool crouch, bool jump)
    {
		// If crouching, check to see if the character can stand up
		if (!crouch && anim.GetBool("Crouch"))
		{
			// If the character has a ceiling preventing them from standing up, keep them crouching
			if (Physics2D.OverlapCircle(ceilingCheck.position, ceilingRadius, whatIsGround))
			{
				// Forced crouch keeps the slower crouchSpeed movement while under a ceiling.
				crouch = true;
			}
		}
		
		// Only control the player if grounded or airControl is turned on
		if (grounded || airControl)
		{
			// Reduce the speed if crouching by the crouchSpeed multiplier
			move = (crouch ? move*crouchSpeed : move);
			
			// Set the Speed parameter of the animator.
			anim.SetFloat("Speed", Mathf.Abs(move));

			// Move the character
			rigidbody2D.velocity = new Vector2(move*maxSpeed, rigidbody2D.velocity.y);
			
			// If the input is moving the player right and the player is facing left...
			if (move > 0 && !facingRight)
			{
				// ... flip the player.
				Flip();
			}
				// Otherwise if the input is moving the player left and the player is facing right...
			else if (move < 0 && facingRight)
			{
				// ... flip the player.
				Flip();
			}
		}
	}
	
    private void Flip()
    {
		// Switch the way the player is labelled as facing.
		facingRight = !facingRight;

		// Multiply the player's x local scale by -1.
		Vector3 theScale = transform.localScale;
		// Mirrors the sprite and its children by negating the local x scale.
		theScale.x *= -1;
		transform.localScale = theScale;
    }
}
